/*
 * Drives a bulk distribution window that lists receivable or service documents, lets the user
 * tailor recipients, subject, message, attachment name and extra attachments per row, and then
 * emails, prints or does both. Before the form loads, the caller fills AvailableDocumentsData, the
 * owner and parent table names, the email method and reportIntializer. The load handler turns each
 * document into a list row whose hidden sub-items carry record numbers and unresolved templates.
 * Templates may hold <<table.field>> tokens that are resolved per row against the tables in
 * messageTables. The send, print and preview paths rewrite the shared GlobalValues.RptSql to a
 * per-record query, render the report, log a history row, and set the query back to OriginalQuery
 * when done.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    /// <summary>
    /// Form with a lazily created shared default instance. Per-row state lives in the list view's
    /// sub-items rather than in separate fields, so the SubItems positions below must match the
    /// column order built in InitializeComponent.
    /// </summary>
    internal class EmailClientDocumentBulk : VbxForm
    {
        private string formBasicCaption = string.Empty;
        /// <summary>
        /// Scratch list that EmailDocuments and SavePrintedRecordAsAttachement rebuild from the
        /// checked rows on each run; it is cleared first so rows from an earlier run are not
        /// processed again.
        /// </summary>
        List<SelectedDocumentData> SelectedEmailDocuments = new List<SelectedDocumentData>();
        /// <summary>
        /// Documents to show, set by the caller before the form loads and replaced by
        /// btnRefresh_Click when a re-query returns rows; EmailDocuments also searches it for the
        /// client or job name of a reference record.
        /// </summary>
        public List<DocumentData> AvailableDocumentsData = new List<DocumentData>();
        /// <summary>
        /// Current delivery method, read from the user's settings by Get_Connection_Info and
        /// replaced when the settings dialog returns a different one.
        /// </summary>
        public ZalriRix.ReportManager.EmailHandler.EmailMethod EmailMethod;
        /// <summary>
        /// When true, ConfigureEmailOptionsPanel leaves the panel layout unchanged.
        /// </summary>
        public bool IsEmailingWithOutlook;
        /// <summary>
        /// Table holding the documents; the value 'srvinv' changes the token tables, takes the
        /// parent record from the client instead of the job, and shows the Order# column.
        /// </summary>
        public string OwnerTableName = string.Empty;
        /// <summary>
        /// Parent table name passed to the email settings and written into saved attachment
        /// records.
        /// </summary>
        public string ParentTableName = string.Empty;
        /// <summary>
        /// Must be assigned by the caller before any send, print, preview or printer change; its
        /// DocumentSettingForEmail carries the email options and the ReportData string that
        /// SetupSelectedPrinter rewrites.
        /// </summary>
        public ReportInitializer reportIntializer;
        /// <summary>
        /// Copy of GlobalValues.RptSql taken on load; per-record queries are built from its parts
        /// and RptSql is set back to this copy afterwards, so the next run starts from the full
        /// query.
        /// </summary>
        string OriginalQuery = string.Empty;
        /// <summary>
        /// Sorter installed on the list in the load handler and reconfigured on each column click.
        /// </summary>
        ListViewColumnSorter listViewColumnSorter;
        /// <summary>
        /// Tables whose fields may appear in &lt;&lt;table.field&gt;&gt; tokens; filled on load and
        /// walked in this order by each token resolver.
        /// </summary>
        private List<String> messageTables = new List<String>();
        /// <summary>
        /// Passed unchanged to Rpt00020000 for each rendered document.
        /// </summary>
        public String[] ReportDocumentLines = new string[0];

        /// <summary>
        /// Default subject, message and attachment name chosen on load; btnRefresh_Click reuses
        /// them to seed rebuilt rows.
        /// </summary>
        private String thisDefaultSubject = string.Empty;
        private String thisDefaultMessage = string.Empty;
        private String thisDefaultReportName = string.Empty;
        /// <summary>
        /// Selects the service variant: srvinv and srvhst tables, service captions and a narrow
        /// blank first column.
        /// </summary>
        public bool IsService = false;
        /// <summary>
        /// True while the load handler runs, so printer selection events fired during setup neither
        /// rewrite report data nor raise the bad-printer message.
        /// </summary>
        bool isLoading = false;
        /// <summary>
        /// Set when the selected printer's properties could not be used; ItemChecked then keeps the
        /// action buttons off even when rows are checked.
        /// </summary>
        private bool isLockedDownForBadPrinter;

        /// <summary>
        /// Indexed from 1 to match the button names: 1 Close, 2 Email, 3 Email and Print All, 4
        /// Email and Print Non-Email Only, 5 Print. Slot 0 stays null, so loops over the action
        /// buttons run from 2 to 5.
        /// </summary>
        public Button[] Btn_Cmd = new Button[6];
        public VbxTextBox[] Text1 = new VbxTextBox[8];
        /// <summary>
        /// Indexed 1 to 3 as High, Normal, Low; EmailDocuments passes the checked index as the
        /// email priority, and slot 0 is not filled.
        /// </summary>
        public RadioButton[] optPriority = new RadioButton[4];

        /// <summary>
        /// Shared instance returned by DefInstance; replaced when it is null or disposed.
        /// </summary>
        private static EmailClientDocumentBulk m_vb6FormDefInstance;
        /// <summary>
        /// True only while DefInstance constructs a new form, so the constructor registers that
        /// form as the default instance.
        /// </summary>
        private static bool m_InitializingDefInstance;

        /// <summary>
        /// Column positions in lstEmailRecipients. Position 0 is the item's own Text (the job
        /// name), so these start at 1. Load and refresh add sub-items in exactly this order, so
        /// inserting a column means changing both row builders, this enum and the designer columns
        /// together.
        /// </summary>
        private enum SubItems
        {
            ClientName = 1,
            ReferenceNumber = 2,
            OrderNumber = 3,
            Amount = 4,
            EmailTo = 5,
            EmailCC = 6,
            EmailBCC = 7,
            EmailSubject = 8,
            EmailMessage = 9,
            ReportAttachmentName = 10,
            AdditionalAttachments = 11,
            LastPrintedDate = 12,
            LastEmailedDate = 13,
            SentFrom = 14,
            SentTo = 15,
            /// <summary>
            /// Record number of the document itself; used as the key when matching rows, building
            /// per-record queries and writing history.
            /// </summary>
            ReferenceRecord = 16,
            /// <summary>
            /// Tab-separated attachment record numbers picked in EditAttachments.
            /// </summary>
            AttachmentRecords = 17,
            JobRecord = 18,
            ClientRecord = 19,
            /// <summary>
            /// Positions 20 to 23 hold the unresolved templates and defaults; the visible subject,
            /// message and file name columns hold the resolved text.
            /// </summary>
            EmailDefault = 20,
            DefaultSubject = 21,
            DefaultMessage = 22,
            DefaultFileName = 23
        }

        /// <summary>
        /// Returns the shared form, creating a new one when none exists or the previous one was
        /// disposed; the flag set around the constructor makes the constructor store the new form
        /// itself.
        /// </summary>
        public static EmailClientDocumentBulk DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new EmailClientDocumentBulk();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        /// <summary>
        /// Registers itself as the default instance when created through DefInstance, or when this
        /// form's type declares the assembly's entry point.
        /// </summary>
        public EmailClientDocumentBulk()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // For a library assembly EntryPoint is null, so the check throws; any such
                    // error is logged and the form is simply not registered.
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex);
                    }
                }
            }
            // The control arrays are filled after InitializeComponent because they point at the
            // designer-created controls.
            InitializeComponent();
            InitializeBtn_Cmd();
            InitializeoptPriority();
        }

        /// <summary>
        /// Runs the whole setup once: layout, printer list, default templates from MscTbl, one row
        /// per document, last-used addresses, token tables and template resolution. isLoading stays
        /// true throughout, so printer events fired while the combo is filled are ignored.
        /// </summary>
        private void InvoiceEmailSettings_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (IsService == true)
            {
                this.Text = "Service Document Distribution";
            }
            // Captured after the service caption is applied; the Shown handler builds the
            // displayed title from it.
            formBasicCaption = this.Text;            
            isLoading = true;

            {
                int tempRefParam = 0;
                FormManager.Frm_Frm_Lod(ref tempRefParam, "mscfld", this, false);
            }

            // Stacks the panels upward from the bottom button bar: email options above panel1, the
            // save-as-attachment row above that, and the recipients panel fills from the menu down
            // to it. With the designer sizes (panel1 at 408, options 120 high, save row 48), the
            // options panel lands at 288 and the save row at 240 before DPI scaling.
            pnl_EmailOptions.Top = panel1.Top - pnl_EmailOptions.Height;
            pnlSaveAsAttachment.Top = pnl_EmailOptions.Top - pnlSaveAsAttachment.Height;
            pnlRecipients.Top = Mnu_File.Height;
            pnlRecipients.Height = pnlSaveAsAttachment.Top - pnlRecipients.Top;
            // Leaves a 4-pixel gap, scaled by dpiFactor, below the list; the width stretches to
            // the Preview button's right edge.
            lstEmailRecipients.Height = pnlRecipients.Height - lstEmailRecipients.Top - (int)(4 * GlobalConstants.dpiFactor);
            lstEmailRecipients.Width = btnPreview.Right - lstEmailRecipients.Left - 1;
            if (IsService == true)
            {
                chk_SaveAsAttachment.Text = "Save sent document as an attachment to the service record";
            }

            listViewColumnSorter = new ListViewColumnSorter();
            lstEmailRecipients.ListViewItemSorter = listViewColumnSorter;
            // Assigning PrinterList.Text can raise SelectedIndexChanged; isLoading makes
            // SetupSelectedPrinter ignore it.
            PrinterList.Populate(PrinterSetup.PrinterName);
            PrinterList.Text = ReportPrinting.DefInstance.PrinterList.Text;

            // Snapshot taken before any button rewrites the shared query.
            OriginalQuery = GlobalValues.RptSql;


            // Lays the action buttons out right to left from Close, each one 4 scaled pixels left
            // of the previous: Email, Email and Print All, Email and Print Non-Email Only, Print.
            Btn_Cmd[2].Left = Btn_Cmd[1].Left - Btn_Cmd[2].Width - (int)(4 * GlobalConstants.dpiFactor);
            Btn_Cmd[3].Left = Btn_Cmd[2].Left - Btn_Cmd[3].Width - (int)(4 * GlobalConstants.dpiFactor);
            Btn_Cmd[4].Left = Btn_Cmd[3].Left - Btn_Cmd[4].Width - (int)(4 * GlobalConstants.dpiFactor);
            Btn_Cmd[5].Left = Btn_Cmd[4].Left - Btn_Cmd[5].Width - (int)(4 * GlobalConstants.dpiFactor);

            // Service lists narrow the first column to 30 scaled pixels and blank its header.
            if (IsService == true)
            {
                lstEmailRecipients.Columns[0].Width = (int)(30 * GlobalConstants.dpiFactor);
                lstEmailRecipients.Columns[0].Text = string.Empty;
            }
          

            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Must run before ConfigureEmailOptionsPanel, which reads the EmailMethod loaded
                // here.
                Get_Connection_Info(connection);
                ConfigureEmailOptionsPanel();

                // Key for report-specific defaults: the prefix plus the upper-cased report file
                // name, padded to 150 characters by Str_Pad_Wrd, upper-cased again and matched
                // against MscTbl.dtanme.
                string fieldToSearch = MBString.Str_Pad_Wrd("DocumentEmailSettings" + GlobalValues.RptFnm.ToUpper(), 150, false).ToUpper();
                string dtaLin = MiddleMan.GetField(connection, "MscTbl", "DtaLin", fieldToSearch, "dtanme");
                // A stored value holds subject, message and report name separated by CHR165;
                // Str_Nxt_Stx consumes them left to right in that order.
                if (dtaLin.Length > 0)
                {
                    thisDefaultSubject = MBString.Str_Nxt_Stx(ref dtaLin, GlobalValues.CHR165);
                    thisDefaultMessage = MBString.Str_Nxt_Stx(ref dtaLin, GlobalValues.CHR165);
                    thisDefaultReportName = MBString.Str_Nxt_Stx(ref dtaLin, GlobalValues.CHR165);
                }
                else
                {
                    // No report-specific entry exists, so fall back to the last settings stored
                    // for receivable documents, or for service documents when the owner table is
                    // srvinv.
                    fieldToSearch = "LastARDocumentEmailSettings";
                    if(this.OwnerTableName == "srvinv")
                    {
                        fieldToSearch = "LastSRDocumentEmailSettings";
                    }
                    dtaLin = MiddleMan.GetField(connection, "MscTbl", "DtaLin", fieldToSearch, "dtanme");
                    if (dtaLin.Length > 0)
                    {
                        thisDefaultSubject = MBString.Str_Nxt_Stx(ref dtaLin, GlobalValues.CHR165);
                        thisDefaultMessage = MBString.Str_Nxt_Stx(ref dtaLin, GlobalValues.CHR165);
                        thisDefaultReportName = MBString.Str_Nxt_Stx(ref dtaLin, GlobalValues.CHR165);
                    }
                    else
                    {
                        // Neither entry exists, so defaults are built from the company name. For a
                        // company named Acme, subject and attachment name become 'Acme Invoice'
                        // and the message 'See attached invoice'.
                        string cmpnme = MiddleMan.GetField(connection, "cmpany", "cmpnme", String.Empty, string.Empty);
                        thisDefaultSubject = cmpnme + " Invoice";
                        thisDefaultReportName = thisDefaultSubject;
                        thisDefaultMessage = "See attached invoice";
                    }
                }

                // One row per document. Sub-items are added strictly in SubItems order, with
                // blanks for CC, BCC, the attachment count and attachment records, which are
                // filled later.
                foreach (var item in AvailableDocumentsData)
                {
                    ListViewItem listItem = new ListViewItem();
                    listItem.Text = item.JobName;
                    listItem.SubItems.Add(item.ClientName);
                    listItem.SubItems.Add(item.InvoiceNumber);
                    listItem.SubItems.Add(item.OrderNumber);
                    listItem.SubItems.Add(MBString.Str_Fmt_Num(item.Amount));
                    listItem.SubItems.Add(item.Email);
                    listItem.SubItems.Add("");
                    listItem.SubItems.Add("");
                    listItem.SubItems.Add(thisDefaultSubject);
                    listItem.SubItems.Add(thisDefaultMessage);
                    listItem.SubItems.Add(thisDefaultReportName);
                    listItem.SubItems.Add("");
                    listItem.SubItems.Add(item.PrintDate);
                    listItem.SubItems.Add(item.EmailSentDate);
                    listItem.SubItems.Add(item.SentFrom);
                    listItem.SubItems.Add(item.SentTo);
                    // Record numbers are kept as text in hidden columns; each later lookup parses
                    // them back with Str_Num_Val.
                    listItem.SubItems.Add(item.ReferenceRecord.ToString());
                    listItem.SubItems.Add("");
                    listItem.SubItems.Add(item.JobNumber.ToString());
                    listItem.SubItems.Add(item.ClientNumber.ToString());
                    //20 default email address
                    //21 default subject
                    //22 default message
                    //23 default attachment file name
                    listItem.SubItems.Add(item.Email);
                    listItem.SubItems.Add(thisDefaultSubject);
                    listItem.SubItems.Add(thisDefaultMessage);
                    listItem.SubItems.Add(thisDefaultReportName);

                    lstEmailRecipients.Items.Add(listItem);
                }

                // Replaces To, CC and BCC with the most recent addresses stored for the row's
                // client, or for its job when the row has no client record.
                foreach (ListViewItem lvi in lstEmailRecipients.Items)
                {
                    string tbl = "clneml";
                    decimal clientRecord = MBString.Str_Num_Val(lvi.SubItems[(int)SubItems.ClientRecord].Text);
                    // A client record of 0 means no client, so the job email table is searched by
                    // job record instead.
                    if (clientRecord == 0)
                    {
                        tbl = "jobeml";
                        clientRecord = MBString.Str_Num_Val(lvi.SubItems[(int)SubItems.JobRecord].Text);
                    }

                    string fieldName = "sentto,sentcc,sntbcc";
                    // ORDER BY insdte desc together with the ' top 1 ' clause passed to ReadData
                    // picks the newest stored row.
                    string strSQL = "Select " + fieldName + " From " + tbl + " where recnum  = " + clientRecord.ToString() + " ORDER BY insdte desc";

                    string[] sa = new string[4];
                    string fieldList;
                    RowData qq = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, strSQL, true, out fieldList, " top 1 ");
                    List<string> eq = qq.GetFieldData();
                    // When nothing is stored, the row keeps the address from the document data.
                    if (eq.Count > 0)
                    {
                        // Fields 1 to 3 of the first returned row are copied into To, CC and BCC.
                        sa = eq[0].ConvertToStringArray();
                        lvi.SubItems[(int)SubItems.EmailTo].Text = sa[1];
                        lvi.SubItems[(int)SubItems.EmailCC].Text = sa[2];
                        lvi.SubItems[(int)SubItems.EmailBCC].Text = sa[3];
                    }
                }

                // Requires at least one document; selecting the first row gives the edit actions a
                // target.
                lstEmailRecipients.Items[0].Selected = true;

                // Token tables must be filled before the UpdateAll calls below, which resolve only
                // tokens naming a table in messageTables. Service documents also show the Order#
                // column that the designer hides with width 0.
                if (OwnerTableName == "srvinv")
                {
                    lstEmailRecipients.Columns[3].Width = 100;

                    messageTables.Add("srvinv");
                    messageTables.Add("reccln");
                }
                else
                {
                    messageTables.Add("acrinv");
                    messageTables.Add("actrec");
                    messageTables.Add("jobphs");
                    messageTables.Add("reccln");
                }

                // Resolves the default templates for each row and also writes them into each row's
                // default columns.
                UpdateAllSubjects(connection, thisDefaultSubject);
                UpdateAllMessages(connection, thisDefaultMessage);
                UpdateAllFileNames(connection, thisDefaultReportName);

                // Report-specific flag for the save-as-attachment box, written by
                // chk_SaveAsAttachment_Click as 'True' or 'False'. The comparison ignores case,
                // and with no stored value the box keeps its designer state.
                fieldToSearch = MBString.Str_Pad_Wrd("DocumentEmailAttachmentSetting" + GlobalValues.RptFnm.ToUpper(), 150, false).ToUpper();
                dtaLin = MiddleMan.GetField(connection, "MscTbl", "DtaLin", fieldToSearch, "dtanme");
                if (dtaLin.Length > 0)
                {
                    chk_SaveAsAttachment.Checked = dtaLin.ToUpper() == "TRUE";
                }
            }
            // From here on, printer changes update the report data again.
            isLoading = false;
            
            // Window state is applied last, after the panels and list are sized.
            WindowState = FormManager.GetDefaultWindowState(this);
        }

        /// <summary>
        /// Fills each row's Email Message by resolving tokens in a template. A non-empty
        /// defaultMessage becomes every row's template and is saved into its DefaultMessage column;
        /// an empty one makes each row resolve its own saved template instead. A token is two angle
        /// brackets, a table from messageTables, a dot, exactly six field characters and two
        /// closing brackets, such as &lt;&lt;acrinv.abcdef&gt;&gt;.
        /// </summary>
        private void UpdateAllMessages(NorveTor.SQL.Connection connection, string defaultMessage)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                string thisDefaultMessage = string.Empty;
                if (string.IsNullOrEmpty(defaultMessage))
                {
                    thisDefaultMessage = item.SubItems[(int)SubItems.DefaultMessage].Text;
                }
                else
                {
                    thisDefaultMessage = defaultMessage;
                }

                // Text without '<<' is stored as it is, with no database lookups.
                if (thisDefaultMessage.Contains("<<"))
                {
                    // Tables are processed in messageTables order; for each table the loop runs
                    // until its prefix is gone or a pass replaces nothing.
                    foreach (string mt in messageTables)
                    {
                        while (thisDefaultMessage.Contains("<<" + mt))
                        {
                            // A full token is 17 characters; this requires at least 16 from the
                            // token start so the six-character field read below fits. A prefix too
                            // close to the end stops work on this table.
                            if (thisDefaultMessage.Length > (thisDefaultMessage.IndexOf("<<" + mt) + 15))
                            {
                                // The field name starts 9 characters into the token: two brackets,
                                // six table characters and a dot. The length argument is 6 here
                                // because the check above guarantees more than 15 characters. In
                                // 'Inv <<acrinv.abcdef>>' the token starts at 4 and the field
                                // 'abcdef' is read from position 13.
                                string fieldThisDefaultMessage = thisDefaultMessage.Substring(thisDefaultMessage.IndexOf("<<" + mt) + 9, Math.Min(thisDefaultMessage.Length, 6));
                                string newChangeText = string.Empty;
                                // Each table is looked up by the record that fits it: the document
                                // for srvinv and acrinv, the job for actrec, the client for
                                // reccln.
                                switch (mt)
                                {
                                    case "srvinv":
                                    case "acrinv":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultMessage, item.SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "actrec":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultMessage, item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "reccln":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultMessage, item.SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "jobphs":
                                        // Job phase rows need two keys: the phase number is read
                                        // from the document's acrinv row, then jobphs is queried
                                        // by job record and that phase.
                                        string selfPhase = MiddleMan.GetField(connection, "acrinv", "phsnum", item.SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        Dictionary<string, string> dict = new Dictionary<string, string>();
                                        dict.Add("recnum", item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString());
                                        dict.Add("phsnum", selfPhase);
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultMessage, dict);
                                        break;
                                }
                                // Replaces every occurrence of the full token, including its
                                // closing '>>', with the looked-up text.
                                string replacedMessage = thisDefaultMessage.Replace("<<" + mt + "." + fieldThisDefaultMessage + ">>", newChangeText);
                                // If the text after '<<table' is not a well-formed token, Replace
                                // changes nothing; leaving here ends the while loop, which would
                                // otherwise keep finding the same prefix forever.
                                if (replacedMessage == thisDefaultMessage)
                                {
                                    break;
                                }
                                thisDefaultMessage = replacedMessage;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                // The resolved text is what gets sent; the template is kept separately so a later
                // refresh or edit can resolve it again.
                item.SubItems[(int)SubItems.EmailMessage].Text = thisDefaultMessage;
                if (!string.IsNullOrEmpty(defaultMessage))
                {
                    item.SubItems[(int)SubItems.DefaultMessage].Text = defaultMessage;
                }
            }

        }

        /// <summary>
        /// Same resolution as UpdateAllMessages, applied to the subject: a non-empty defaultSubject
        /// becomes every row's template and is stored in DefaultSubject, while an empty one
        /// re-resolves each row's stored template into EmailSubject.
        /// </summary>
        private void UpdateAllSubjects(NorveTor.SQL.Connection connection, string defaultSubject)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items) {
                string thisDefaultSubject = defaultSubject;
                if (string.IsNullOrEmpty(defaultSubject))
                {
                    thisDefaultSubject = item.SubItems[(int)SubItems.DefaultSubject].Text;
                }
                else
                {
                    thisDefaultSubject = defaultSubject;
                }

                if (thisDefaultSubject.Contains("<<"))
                {
                    foreach (string mt in messageTables)
                    {
                        while (thisDefaultSubject.Contains("<<" + mt))
                        {
                            if (thisDefaultSubject.Length > (thisDefaultSubject.IndexOf("<<" + mt) + 15)) {
                                string fieldThisDefaultSubject = thisDefaultSubject.Substring(thisDefaultSubject.IndexOf("<<" + mt) + 9, Math.Min(thisDefaultSubject.Length, 6));
                                string newChangeText = string.Empty;
                                switch (mt)
                                {
                                    case "srvinv":
                                    case "acrinv":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultSubject, item.SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "actrec":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultSubject, item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "reccln":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultSubject, item.SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "jobphs":
                                        string selfPhase = MiddleMan.GetField(connection, "acrinv", "phsnum", item.SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        Dictionary<string, string> dict = new Dictionary<string, string>();
                                        dict.Add("recnum", item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString());
                                        dict.Add("phsnum", selfPhase);
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultSubject, dict);
                                        break;
                                }
                                string replacedSubject = thisDefaultSubject.Replace("<<" + mt + "." + fieldThisDefaultSubject + ">>", newChangeText);
                                if (replacedSubject == thisDefaultSubject)
                                {
                                    break;
                                }
                                thisDefaultSubject = replacedSubject;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    
                }
                item.SubItems[(int)SubItems.EmailSubject].Text = thisDefaultSubject;
                if (!string.IsNullOrEmpty(defaultSubject))
                    {
                    item.SubItems[(int)SubItems.DefaultSubject].Text = defaultSubject;
                }
            }
            
        }

        /// <summary>
        /// Same resolution for the report attachment name: a non-empty name becomes every row's
        /// DefaultFileName template, and the resolved text in ReportAttachmentName later names the
        /// attachment and the temporary PDF when saving.
        /// </summary>
        private void UpdateAllFileNames(NorveTor.SQL.Connection connection, string defaultAttachementFileName)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                string thisDefaultReportFileName = defaultAttachementFileName;
                if (string.IsNullOrEmpty(defaultAttachementFileName))
                {
                    thisDefaultReportFileName = item.SubItems[(int)SubItems.DefaultFileName].Text;
                }
                else
                {
                    thisDefaultReportFileName = defaultAttachementFileName;
                }

                if (thisDefaultReportFileName.Contains("<<"))
                {
                    foreach (string mt in messageTables)
                    {
                        while (thisDefaultReportFileName.Contains("<<" + mt))
                        {
                            if (thisDefaultReportFileName.Length > (thisDefaultReportFileName.IndexOf("<<" + mt) + 15))
                            {
                                string fieldThisDefaultReportFileName = thisDefaultReportFileName.Substring(thisDefaultReportFileName.IndexOf("<<" + mt) + 9, Math.Min(thisDefaultReportFileName.Length, 6));
                                string newChangeText = string.Empty;
                                switch (mt)
                                {
                                    case "srvinv":
                                    case "acrinv":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultReportFileName, item.SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "actrec":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultReportFileName, item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "reccln":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultReportFileName, item.SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "jobphs":
                                        string selfPhase = MiddleMan.GetField(connection, "acrinv", "phsnum", item.SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        Dictionary<string, string> dict = new Dictionary<string, string>();
                                        dict.Add("recnum", item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString());
                                        dict.Add("phsnum", selfPhase);
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultReportFileName, dict);
                                        break;
                                }
                                string replacedFileName = thisDefaultReportFileName.Replace("<<" + mt + "." + fieldThisDefaultReportFileName + ">>", newChangeText);
                                if (replacedFileName == thisDefaultReportFileName)
                                {
                                    break;
                                }
                                thisDefaultReportFileName = replacedFileName;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                item.SubItems[(int)SubItems.ReportAttachmentName].Text = thisDefaultReportFileName;
                if (!string.IsNullOrEmpty(defaultAttachementFileName))
                {
                    item.SubItems[(int)SubItems.DefaultFileName].Text = defaultAttachementFileName;
                }
            }

        }
       
        /// <summary>
        /// Single handler for the five bottom buttons, told apart by the sender's index in Btn_Cmd.
        /// Each click first sets RptSql back to OriginalQuery, so the split below works on the full
        /// query rather than on a per-record query left by an earlier run.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string invoiceTable = string.Empty;
            string childHistoryTable = string.Empty;

            GlobalValues.RptSql = OriginalQuery;

            if (IsService == true)
            {
                invoiceTable = "srvinv";
                childHistoryTable = "srvhst";
            }
            else
            {
                invoiceTable = "acrinv";
                childHistoryTable = "acrhst";
            }

            string queryfields = string.Empty;
            string querytables = string.Empty;
            string querywhere = string.Empty;
            string queryorderby = string.Empty;
            // Close needs no query parts; the other buttons split RptSql into fields, tables,
            // where and order-by so per-record queries can be rebuilt from them.
            if (System.Array.IndexOf(Btn_Cmd, eventSender) != 1)
            {
                JobSecurity.GetSQLParts(GlobalValues.RptSql, out queryfields, out querytables, out querywhere, out queryorderby);
            }

            switch (System.Array.IndexOf(Btn_Cmd, eventSender))
            {
                case 1: //Close
                    {
                        this.Close();
                        break;
                    }
                // Email requires an address on every checked row (isEmailOnly true); each failing
                // guard returns before anything is sent.
                case 2: //Email
                {
                    if (IsInvalidEmailSettings()) return;
                    if (MissingEmailRequiredFields(true)) return;
                    if (CancelOnWarnPreviouslyEmailed()) return;

                    EmailDocuments(querywhere, queryfields, querytables, queryorderby, invoiceTable, childHistoryTable);
                    break;
                }
                // Email and Print All: rows without an address pass validation and are skipped by
                // the email pass, and printing then covers every checked row.
                case 3: //Both
                    {
                        if (IsInvalidEmailSettings()) return;
                        if (MissingEmailRequiredFields(false)) return;
                        if (CancelOnWarnPreviouslyEmailed()) return;

                        EmailDocuments(querywhere, queryfields, querytables, queryorderby, invoiceTable, childHistoryTable);
                        DoPrintingProcess(false, false, querywhere, queryfields, querytables, queryorderby, invoiceTable, childHistoryTable);
                        break;
                    }
                // Same checks as above, but printing is limited to checked rows with no Email To,
                // so emailed rows are not also printed.
                case 4: //Both non-email only
                    {
                        if (IsInvalidEmailSettings()) return;
                        if (MissingEmailRequiredFields(false)) return;
                        if (CancelOnWarnPreviouslyEmailed()) return;

                        EmailDocuments(querywhere, queryfields, querytables, queryorderby, invoiceTable, childHistoryTable);
                        DoPrintingProcess(false, true, querywhere, queryfields, querytables, queryorderby, invoiceTable, childHistoryTable);
                        break;
                    }
                // Print skips the email checks; passing isPrintOnly true makes the
                // save-as-attachment step cover every checked row.
                case 5: //Print only
                    {
                        DoPrintingProcess(true, false, querywhere, queryfields, querytables, queryorderby, invoiceTable, childHistoryTable);
                        break;
                    }
            }
        }
        /// <summary>
        /// Checks the user's settings for the current method. On the one result treated as failure
        /// it shows a message, opens the settings dialog through cmd_ChangeEmail and returns true
        /// to stop the caller; other results let sending go ahead.
        /// </summary>
        private bool IsInvalidEmailSettings()
        {
            string message = string.Empty;
            EmailHandler.IsValidResult result;
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                result = EmailHandler.IsValidEmailMethod(connection, GlobalConstants.CurUsr, EmailMethod);
            }
            if (result == EmailHandler.IsValidResult.KO_RequiredFields_EmailMethod_NA)
            {
                message = "Your email settings are either missing or are not valid.";
            }

            if (message.Length > 0)
            {
                MBMessageBox.mbMsgBox("Unable to send email. " + message);
                // PerformClick runs cmd_ChangeEmail_Click, which reloads the address and method;
                // the caller still returns, so the user must press the button again.
                cmd_ChangeEmail.PerformClick();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Checks each checked row and reports the first one missing data, returning true so the
        /// caller stops. With isEmailOnly every row needs Email To; otherwise a row counts as
        /// emailed only when it has an address, and rows without one are left for printing. Rows
        /// being emailed also need a subject and an attachment name.
        /// </summary>
        private bool MissingEmailRequiredFields(bool isEmailOnly)
        {
            foreach (ListViewItem lvi in lstEmailRecipients.CheckedItems)
            {
                bool isEmptyEmailTo = false;
                bool isEmptyEmailSubject = false;
                bool isEmptyReportAttachment = false;
                bool isEmailing = false;
                if (isEmailOnly)
                {
                    isEmailing = true;
                    if (lvi.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
                    {
                        isEmptyEmailTo = true;
                    }
                }
                else
                {
                    if (lvi.SubItems[(int)SubItems.EmailTo].Text.Length > 0)
                    {
                        isEmailing = true;
                    }
                }
                if (isEmailing)
                {
                    if (lvi.SubItems[(int)SubItems.EmailSubject].Text.Length == 0)
                    {
                        isEmptyEmailSubject = true;
                    }
                    if (lvi.SubItems[(int)SubItems.ReportAttachmentName].Text.Length == 0)
                    {
                        isEmptyReportAttachment = true;
                    }
                }

                // Builds the list of missing fields. A row with only an empty subject gives '
                // Email Subject', and the message ends 'Missing required Email Subject.'.
                if ((isEmptyEmailTo | isEmptyEmailSubject) | isEmptyReportAttachment)
                {
                    // Error about missing field.
                    string missingField = string.Empty;
                    string missingFieldAnd = string.Empty;
                    if (isEmptyEmailTo)
                    {
                        missingField = " Email To";
                        missingFieldAnd = "and";
                    }
                    if (isEmptyEmailSubject)
                    {
                        if (isEmptyEmailTo && isEmptyReportAttachment)
                        {
                            missingFieldAnd = ",";
                        }
                        missingField = missingField + missingFieldAnd + " Email Subject";
                        missingFieldAnd = "and";
                    }
                    if (isEmptyReportAttachment)
                    {
                        missingField = missingField + missingFieldAnd + " Report Attachement Name";
                    }
                    // Service rows name the row text after 'to'; other rows use 'for' with 'job'
                    // appended directly to the text.
                    string emailLocation = " to " + lvi.Text;
                    if (!IsService)
                    {
                        emailLocation = " for " + lvi.Text + "job";
                    }
                    MBMessageBox.mbMsgBox("Unable to send email" + emailLocation + ". Missing required" + missingField + ".");
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Sends one email per checked row that has Email To. Rows are copied into
        /// SelectedDocumentData, the shared email settings are filled from the form's options, and
        /// each document is rendered with its own one-record query, sent, logged in the history
        /// table and stamped in the list. A failed send resets the report state and ends the run,
        /// and a red PrintingStopLight after a document also ends the loop.
        /// </summary>
        private void EmailDocuments(string wherepart, string queryfields, string querytables, string orderpart, string invoiceTable, string childHistoryTable)
        {
            // Tells the shared report code that output goes to email rather than to a printer.
            GlobalValues.IsEmailOutput = true;
            reportIntializer._isEmailOrFax = true;

            // Controls are enabled again by ResetReport at the end, or directly when the export
            // printer is missing.
            EnableControls(false);

            SelectedEmailDocuments.Clear();
            foreach (ListViewItem item in lstEmailRecipients.CheckedItems)
            {
                if (item.SubItems[(int)SubItems.EmailTo].Text.Length > 0)
                {
                    SelectedDocumentData reportData = new SelectedDocumentData();
                    reportData.ReferenceRecord = MBString.Str_Num_Val(item.SubItems[(int)SubItems.ReferenceRecord].Text);
                    reportData.EmailSentDate = item.SubItems[(int)SubItems.LastEmailedDate].Text;
                    reportData.PrintDate = item.SubItems[(int)SubItems.LastPrintedDate].Text;
                    reportData.EmailTo = item.SubItems[(int)SubItems.EmailTo].Text;
                    reportData.EmailCC = item.SubItems[(int)SubItems.EmailCC].Text;
                    reportData.EmailBCC = item.SubItems[(int)SubItems.EmailBCC].Text;
                    reportData.EmailSubject = item.SubItems[(int)SubItems.EmailSubject].Text;
                    reportData.EmailMessage = item.SubItems[(int)SubItems.EmailMessage].Text;
                    // The send-copy option adds the sender address to BCC: an existing BCC list
                    // gains '; ' and the address, and an empty one becomes just the address.
                    if (chk_SendCopy.Checked)
                    {
                        if (reportData.EmailBCC.Length > 0)
                        {
                            reportData.EmailBCC += "; " + this.txtEmailAddress.Text;
                        }
                        else
                        {
                            reportData.EmailBCC += this.txtEmailAddress.Text;
                        }
                    }
                    reportData.ReportName = item.SubItems[(int)SubItems.ReportAttachmentName].Text;
                    List<decimal> attachmentRecords = new List<decimal>();

                    // AttachmentRecords holds tab-separated record numbers; Str_Nxt_Stx removes
                    // one piece per pass until the text is empty.
                    string attachments = item.SubItems[(int)SubItems.AttachmentRecords].Text;
                    if (attachments.Length > 0)
                    {
                        while (attachments.Length > 0){
                            attachmentRecords.Add(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref attachments, MBString.Chr(9))));
                        }
                    }

                  
                    reportData.AttachmentRecordNumbers = attachmentRecords;
                    // The parent record is the client for service documents and the job otherwise,
                    // matching the parent tables set in EditAttachments.
                    if (OwnerTableName == "srvinv")
                    {
                        reportData.ParentRecord = MBString.Str_Num_Val(item.SubItems[(int)SubItems.ClientRecord].Text);
                    }
                    else
                    {
                        reportData.ParentRecord = MBString.Str_Num_Val(item.SubItems[(int)SubItems.JobRecord].Text);
                    }
                    SelectedEmailDocuments.Add(reportData);
                }
            }

            // Options shared by all documents of this run.
            reportIntializer.DocumentSettingForEmail.SendReadReceipt = this.chk_Receipt.Checked;
            reportIntializer.DocumentSettingForEmail.ParentTable = this.ParentTableName;
            reportIntializer.DocumentSettingForEmail.OwnerTable = this.OwnerTableName;
            reportIntializer.DocumentSettingForEmail.SaveReportAsAttachment = this.chk_SaveAsAttachment.Checked;

            // Radio 1 is High, 2 Normal, 3 Low, and the checked index becomes EmailPriority; the
            // designer checks Normal by default.
            for (int i = 1; i <= 3; i++)
            {
                if (optPriority[i].Checked)
                {
                    reportIntializer.DocumentSettingForEmail.EmailPriority = i;
                }
            }

            if (SelectedEmailDocuments != null && SelectedEmailDocuments.Count > 0)
            {
                // Emails carry the report as PDF, so the export printer must exist; without it the
                // run stops before any document is rendered.
                if (PrinterSetup.IsPDFPrinterAvailable())
                {
                    PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
                    PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
                    reportIntializer._isEmailOrFax = true;
                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to continue. The 'Sage 100 Contractor PDF Export' printer does not exist. Please reinstall the Sage 100 Contractor program and try again.");
                    EnableControls(true);
                    return;
                }
                
                foreach (SelectedDocumentData docData in SelectedEmailDocuments)
                {
                    // Clears the previous document's output before rendering the next one.
                    ReportUtilities.ResetReportFile();
                    // Narrows the original filter to this document. With an empty wherepart,
                    // invoice table acrinv and record 42, the query becomes 'Select fields from
                    // tables Where  acrinv.recnum = 42'.
                    string subWhere = wherepart;
                    if (subWhere.Length > 0)
                    {
                        subWhere = subWhere + " And " + invoiceTable + ".recnum = " + docData.ReferenceRecord.ToString();
                    }
                    else
                    {
                        subWhere = subWhere + " " + invoiceTable + ".recnum = " + docData.ReferenceRecord.ToString();
                    }

                    GlobalValues.RptSql = "Select " + queryfields + " from " + querytables;
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + subWhere;
                    if (orderpart.Length > 0)
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + orderpart;
                    }
                    // Renders the report for the query just placed in GlobalValues.RptSql.
                    StandardReports.Rpt00020000(ReportDocumentLines, null);

                    // Name passed to the emailer: the client name of the matching document, or its
                    // job name when the client name is null or empty.
                    string clientName = AvailableDocumentsData.Where(x => x.ReferenceRecord == docData.ReferenceRecord).Select(x => x.ClientName).FirstOrDefault();
                    if (clientName == null || clientName.Length == 0)
                    {
                        clientName = AvailableDocumentsData.Where(x => x.ReferenceRecord == docData.ReferenceRecord).Select(x => x.JobName).FirstOrDefault();
                    }

                    // A failed send ends the whole run, and documents after this one are not sent.
                    if (!DocumentEmailer.SentEmailDocument(docData, clientName, reportIntializer.DocumentSettingForEmail))
                    {
                        ResetReport();
                        return;
                    }
                    // A database error here is logged and the run goes on; the email has already
                    // been sent.
                    try
                    {
                        using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // Reads the invoice's _idnum and status as one tab-separated string
                            // and splits it; both are copied into the history row so the row
                            // refers to the same invoice and its status at send time.
                            string strChk = MiddleMan.GetField(connection, invoiceTable, "_idnum,status", docData.ReferenceRecord.ToString(), "recnum");
                            string idRef = MBString.Str_Nxt_Stx(ref strChk, "\t");
                            string ldStatus = MBString.Str_Nxt_Stx(ref strChk, "\t");

                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                List<RecordDataInfo> recordData = new List<RecordDataInfo>();
                                recordData.Add(new RecordDataInfo("_idref", idRef));
                                recordData.Add(new RecordDataInfo("recnum", docData.ReferenceRecord.ToString()));
                                recordData.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
                                // Method '1' marks an email entry; the print path writes '2' with
                                // blank address fields.
                                recordData.Add(new RecordDataInfo("method", "1"));
                                recordData.Add(new RecordDataInfo("sntfrm", txtEmailAddress.Text));
                                recordData.Add(new RecordDataInfo("sentto", docData.EmailTo));
                                recordData.Add(new RecordDataInfo("sentcc", docData.EmailCC));
                                recordData.Add(new RecordDataInfo("sntbcc", docData.EmailBCC));
                                recordData.Add(new RecordDataInfo("status", ldStatus));

                                // Each history row gets its own transaction, so rows for earlier
                                // documents stay committed if a later one fails.
                                MiddleMan.AddNewChildRecord(transaction, childHistoryTable, recordData);

                                transaction.Commit();
                            }

                        }

                        // Stamps the first row with this reference record so the list shows the
                        // send without a refresh.
                        for (int i = 0; i < lstEmailRecipients.Items.Count; i++)
                        {
                            if (lstEmailRecipients.Items[i].SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val() == docData.ReferenceRecord)
                            {
                                lstEmailRecipients.Items[i].SubItems[(int)SubItems.LastEmailedDate].Text = MBDate.CurDte();
                                lstEmailRecipients.Items[i].SubItems[(int)SubItems.SentTo].Text = docData.EmailTo;
                                lstEmailRecipients.Items[i].SubItems[(int)SubItems.SentFrom].Text = txtEmailAddress.Text;
                                break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Exception(e);
                    }

                    //an error occurred and we need to stop processing
                    if (PrintingStopLight.IsRed)
                    {
                        break;
                    }
                }

                // Clears the stop light and report file, restores the original query and email
                // flag, and enables the controls.
                ResetReport();
            }
        }
        /// <summary>
        /// Returns shared report state to idle after an email run: stop light cleared, report file
        /// reset, RptSql back to OriginalQuery, email mode off and controls enabled.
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
        /// Prints the chosen rows in one report run and, if printing succeeded, saves copies as
        /// attachments. Shared state is switched to printer output first because an email pass may
        /// have just run in the same click.
        /// </summary>
        private void DoPrintingProcess(bool isPrintOnly, bool printNonEmailOnly, string wherepart, string queryfields, string querytables, string orderpart, string invoiceTable, string childHistoryTable)
        {
            ReportUtilities.ResetReportFile();

            GlobalValues.RptSql = OriginalQuery;
            reportIntializer._isEmailOrFax = false;
            GlobalValues.IsEmailOutput = false;
            EnableControls(false);
            // An empty list prints nothing and only re-enables the form.
            List<decimal> recordsToPrint = GetRecordsToPrint(printNonEmailOnly);
            if (recordsToPrint.Count == 0)
            {
                EnableControls(true);
                return;
            }

           // Attachments are saved only when the print run did not raise the stop light.
           if( PrintedDocuments(recordsToPrint, wherepart, queryfields, querytables, orderpart, invoiceTable, childHistoryTable))
            {
                SavePrintedRecordAsAttachement(isPrintOnly, wherepart, queryfields, querytables, orderpart, invoiceTable, childHistoryTable);
            }
        }

        /// <summary>
        /// When save-as-attachment is checked, renders each chosen document again to the PDF export
        /// printer and stores it as an attachment record. With isPrintOnly every checked row is
        /// saved; in the combined modes only checked rows without Email To are.
        /// </summary>
        private void SavePrintedRecordAsAttachement(bool isPrintOnly, string wherepart, string queryfields, string querytables, string orderpart, string invoiceTable, string childHistoryTable)
        {
            if (this.chk_SaveAsAttachment.Checked)
            {
                if (PrinterSetup.IsPDFPrinterAvailable())
                {
                    PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
                    reportIntializer._isEmailOrFax = true;
                    ReportUtilities.ResetReportFile();
                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to continue. The 'Sage 100 Contractor PDF Export' printer does not exist. Please reinstall the Sage 100 Contractor program and try again.");
                    EnableControls(true);
                    return;
                }

                // Reuses the shared list; saving needs only the reference record, attachment name
                // and parent record.
                SelectedEmailDocuments.Clear();
                foreach (ListViewItem item in lstEmailRecipients.CheckedItems)
                {
                    if (isPrintOnly || item.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
                    {
                        SelectedDocumentData reportData = new SelectedDocumentData();
                        reportData.ReferenceRecord = MBString.Str_Num_Val(item.SubItems[(int)SubItems.ReferenceRecord].Text);
                        reportData.ReportName = item.SubItems[(int)SubItems.ReportAttachmentName].Text;
                        if (OwnerTableName == "srvinv")
                        {
                            reportData.ParentRecord = MBString.Str_Num_Val(item.SubItems[(int)SubItems.ClientRecord].Text);
                        }
                        else
                        {
                            reportData.ParentRecord = MBString.Str_Num_Val(item.SubItems[(int)SubItems.JobRecord].Text);
                        }
                        SelectedEmailDocuments.Add(reportData);
                    }
                }
                // Each document is rendered alone with the same per-record filter the email pass
                // uses.
                foreach (SelectedDocumentData docData in SelectedEmailDocuments)
                {
                    ReportUtilities.ResetReportFile();
                    string subWhere = wherepart;
                    if (subWhere.Length > 0)
                    {
                        subWhere = subWhere + " And " + invoiceTable + ".recnum = " + docData.ReferenceRecord.ToString();
                    }
                    else
                    {
                        subWhere = subWhere + " " + invoiceTable + ".recnum = " + docData.ReferenceRecord.ToString();
                    }

                    GlobalValues.RptSql = "Select " + queryfields + " from " + querytables;
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + subWhere;
                    if (orderpart.Length > 0)
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + orderpart;
                    }
                    StandardReports.Rpt00020000(ReportDocumentLines, null);
                    // Prints the rendered pages to a temporary PDF and records it against the
                    // owner and parent tables.
                    SaveReportAsAttachement(docData, OwnerTableName, ParentTableName);
                }
                // Restores the full query after the last document.
                GlobalValues.RptSql = OriginalQuery;
            }
        }
        /// <summary>
        /// Collects the reference records of checked rows: all of them, or only those with an empty
        /// Email To when printNonEmailOnly is set. An empty result makes DoPrintingProcess return
        /// without printing.
        /// </summary>
        private List<decimal> GetRecordsToPrint(bool printNonEmailOnly)
        {
            List<decimal> recordsToPrint = new List<decimal>();
            foreach (ListViewItem item in lstEmailRecipients.CheckedItems)
            {
                if (!printNonEmailOnly || (printNonEmailOnly && item.SubItems[(int)SubItems.EmailTo].Text.Length == 0))
                {
                    recordsToPrint.Add(MBString.Str_Num_Val(item.SubItems[(int)SubItems.ReferenceRecord].Text));
                }
            }
            return recordsToPrint;
        }
        /// <summary>
        /// Prints all given records in one report run on the printer chosen in PrinterList, then
        /// writes a print history row and the last printed date for each record. Returns true only
        /// when the run did not raise PrintingStopLight; either way the stop light, RptSql and
        /// controls are reset before returning.
        /// </summary>
        private bool PrintedDocuments(List<decimal> recordsToPrint, string wherepart, string queryfields, string querytables, string orderpart, string invoiceTable, string childHistoryTable)
        {
            bool isPrintedSuccessfully = false;
            PrinterSetup.SetPrinter(PrinterList.Text);
            // The export printers chosen from the list also need the export printer set.
            if (PrinterList.Text.ToUpper() == "SAGE 100 CONTRACTOR PDF EXPORT" || PrinterList.Text.ToUpper() == "SAGE 100 CONTRACTOR RTF EXPORT")
            {
                PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
            }

            // Joins the records into one OR group. For records 5 and 9 with table acrinv and an
            // existing filter F, the condition becomes 'F And (acrinv.recnum = 5 Or acrinv.recnum
            // = 9)'.
            string subWhere = wherepart;
            if (subWhere.Length > 0)
            {
                subWhere = subWhere + " And (" + invoiceTable + ".recnum = ";
            }
            else
            {
                subWhere = " (" + invoiceTable + ".recnum = ";
            }
            string addor = string.Empty;
            foreach (decimal recordNumber in recordsToPrint)
            {
                subWhere = subWhere + addor + recordNumber.ToString();
                // The first record is written without a leading OR; each later one is preceded by
                // ' Or table.recnum = '.
                addor = " Or " + invoiceTable + ".recnum = ";
            }
            subWhere = subWhere + ")";
            GlobalValues.RptSql = "Select " + queryfields + " from " + querytables;
            GlobalValues.RptSql = GlobalValues.RptSql + " Where " + subWhere;
            if (orderpart.Length > 0)
            {
                GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + orderpart;
            }
            // A new initializer runs the print with the report data held by the form's
            // initializer, which SetupSelectedPrinter updates when the printer changes.
            ReportInitializer reportIntl = new ReportInitializer();
            GlobalValues.strUserID = GlobalConstants.CurUsr;
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                reportIntl.Init_Report(connection, reportIntializer.DocumentSettingForEmail.ReportData, null, null, false, true);
            }
            if (!PrintingStopLight.IsRed)
            {
                isPrintedSuccessfully = true;
                // Each record is matched to its first list row. A failed history insert is logged
                // and skips that row's date stamp, and the loop goes on with the next record.
                foreach (decimal recordNumber in recordsToPrint)
                {
                    for (int i = 0; i < lstEmailRecipients.Items.Count; i++)
                    {
                        if (lstEmailRecipients.Items[i].SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val() == recordNumber)
                        {
                            bool sqlSuccess = true;
                            try
                            {
                                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    string strChk = MiddleMan.GetField(connection, invoiceTable, "_idnum,status", recordNumber.ToString(), "recnum");
                                    string idRef = MBString.Str_Nxt_Stx(ref strChk, "\t");
                                    string ldStatus = MBString.Str_Nxt_Stx(ref strChk, "\t");

                                    using (Transaction transaction = connection.BeginTransaction())
                                    {
                                        List<RecordDataInfo> recordData = new List<RecordDataInfo>();
                                        recordData.Add(new RecordDataInfo("_idref", idRef));
                                        recordData.Add(new RecordDataInfo("recnum", recordNumber.ToString()));
                                        recordData.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
                                        // Method '2' marks a printed entry, with no sender or
                                        // recipients.
                                        recordData.Add(new RecordDataInfo("method", "2"));
                                        recordData.Add(new RecordDataInfo("sntfrm", string.Empty));
                                        recordData.Add(new RecordDataInfo("sentto", string.Empty));
                                        recordData.Add(new RecordDataInfo("sentcc", string.Empty));
                                        recordData.Add(new RecordDataInfo("sntbcc", string.Empty));
                                        recordData.Add(new RecordDataInfo("status", ldStatus));

                                        MiddleMan.AddNewChildRecord(transaction, childHistoryTable, recordData);

                                        transaction.Commit();
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                sqlSuccess = false;
                                Log.Exception(ex);
                            }

                            if (!sqlSuccess)
                            {
                                break;
                            }

                            // Stamped only after the history row committed.
                            lstEmailRecipients.Items[i].SubItems[(int)SubItems.LastPrintedDate].Text = MBDate.CurDte();
                            break;
                        }
                    }
                }

            }
            // Cleared here so a failed run does not block the next one.
            PrintingStopLight.IsRed = false;
            GlobalValues.RptSql = OriginalQuery;

            EnableControls(true);
            return isPrintedSuccessfully;
        }
        /// <summary>
        /// Lists checked rows that will be emailed and already show a Last Emailed Date, and asks
        /// whether to send again. Returns true, cancelling the run, only when the user answers No;
        /// without such rows no prompt appears.
        /// </summary>
        private bool CancelOnWarnPreviouslyEmailed()
        {
            List<string> previouslyEmailedItems = new List<string>();
            foreach (ListViewItem item in lstEmailRecipients.CheckedItems)
            {
                if (item.SubItems[(int)SubItems.EmailTo].Text.Length > 0 && item.SubItems[(int)SubItems.LastEmailedDate].Text.Length > 0)
                {
                    previouslyEmailedItems.Add("Document# " + item.SubItems[(int)SubItems.ReferenceNumber].Text + " On " + item.SubItems[(int)SubItems.LastEmailedDate].Text);
                }
            }
            if (previouslyEmailedItems.Count > 0)
            {
                string messageDocsFileSingular = "documents were";
                string messageEmailSingular = "emails";
                // Wording follows the count: one row gives 'document was previously emailed' and
                // 'send the email again?', while more rows use 'documents were' and 'emails'.
                if (previouslyEmailedItems.Count == 1)
                {
                    messageDocsFileSingular = "document was";
                    messageEmailSingular = "email";
                }
                string message = "The following " + messageDocsFileSingular + " previously emailed.\r\n\r\n";
                foreach (string line in previouslyEmailedItems)
                {
                    message += line + "\r\n";
                }
                message += "\r\nDo you want to send the " + messageEmailSingular + " again?";
                using (ScrollableMessage ufScrMessage = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                {
                    DialogResult result = ufScrMessage.Show(message,
                        ScrollableMessage.MsgBoxIcon.msgInformation, ScrollableMessage.MsgBoxButtons.msgYesNo, ScrollableMessage.MsgBoxDefaultButton.msgDefaultButton1, true);
                    if (result == DialogResult.No)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Builds the title from the caption captured on load, fitted to the form width, font and
        /// title bar buttons.
        /// </summary>
        private void InvoiceEmailSettings_Shown(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }
        /// <summary>
        /// Hands the current method to the settings dialog through GlobalConstants.DlgTxt and reads
        /// the choice back from the same global. A non-empty, different value is stored as the
        /// user's method for the email source this form uses. DlgTxt is then cleared, and the
        /// address and panel layout are reloaded.
        /// </summary>
        private void cmd_ChangeEmail_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                GlobalConstants.DlgTxt = EmailHandler.ServerOptionToString(EmailMethod);

                FormManager.Frm_Shw_Frm(EmailSettings.DefInstance, 1);
                if (GlobalConstants.DlgTxt.Length > 0 && GlobalConstants.DlgTxt != EmailHandler.ServerOptionToString(EmailMethod))
                {
                    EmailMethod = EmailHandler.ServerOptionFromString(GlobalConstants.DlgTxt);
                    EmailHandler.SetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.EmailCenter, EmailMethod);
                }
                GlobalConstants.DlgTxt = string.Empty;
                Get_Connection_Info(connection);
                ConfigureEmailOptionsPanel();
            }
        }
        /// <summary>
        /// Shows the priority, receipt and BCC options except for the email method tested below,
        /// and resizes and restacks the panels when their visibility changes. Hiding shrinks the
        /// options area to panel2's height (53 in the designer), and showing grows it back to
        /// pnlOptions' height (120); the recipients panel then takes the height that was freed or
        /// lost.
        /// </summary>
        private void ConfigureEmailOptionsPanel()
        {
            if (!IsEmailingWithOutlook)
            {
                // Remembers the visibility before the change, so the height is adjusted only when
                // the visibility actually changes.
                bool showOptions = pnlOptions.Visible;
                pnlOptions.Visible = !(EmailMethod == EmailHandler.EmailMethod.SMTPOutlook);

                if (showOptions)
                {
                    if (!pnlOptions.Visible)
                    { pnl_EmailOptions.Height = panel2.Height; }
                }
                else
                {
                    if (pnlOptions.Visible)
                        pnl_EmailOptions.Height = pnlOptions.Height;
                }
                // Same stacking as in the load handler, now from the new options height.
                pnl_EmailOptions.Top = panel1.Top - pnl_EmailOptions.Height;
                pnlSaveAsAttachment.Top = pnl_EmailOptions.Top - pnlSaveAsAttachment.Height;
                pnlRecipients.Height = pnlSaveAsAttachment.Top - pnlRecipients.Top;
            }
        }
        /// <summary>
        /// Enables or disables every nested control of the form around long runs. On enable, action
        /// buttons 2 to 5 are then set by whether any row is checked, so they stay off when there
        /// is nothing to act on.
        /// </summary>
        private void EnableControls(bool enable)
        {
            List<Control> subControls = new List<Control>();
            ControlArrays.GetNestedChildControls(this, subControls);
            foreach (Control item in subControls)
            {
                item.Enabled = enable;
            }
            if (enable)
            {
                for (int i = 2; i < 6; i++)
                {
                    this.Btn_Cmd[i].Enabled = lstEmailRecipients.CheckedItems.Count > 0;
                }
            }
        }

        /// <summary>
        /// Prints the rendered report into a temporary PDF named from the document's attachment
        /// name. One transaction then adds an atchmt record linking the owner and parent records,
        /// copies the file read-only into the attachment folder and adds its attdtl detail.
        /// Afterwards the temporary file is deleted; a database or file error is logged.
        /// </summary>
        private bool SaveReportAsAttachement(SelectedDocumentData invoiceData, string OwnerTable, string ParentTable)
        {
            bool IsSuccessful = false;
            System.Drawing.Printing.PrintDocument doc = PrinterSetup.GetDocument();
            // StandardPrintController prints without showing a progress dialog.
            doc.PrintController = new System.Drawing.Printing.StandardPrintController();
            // Orientation 'L' from the printer setup selects landscape.
            doc.DefaultPageSettings.Landscape = (PrinterSetup.Orientation == "L");
            // Pages come from ReportUtilities.PrintAllPages, with page numbering reset to 0 below.
            doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(ReportUtilities.PrintAllPages);
            GlobalValues.IsPrinterOutput = true;
            GlobalValues.RptPgn = 0;

            string outputFileName = string.Empty;
            // The temporary file name is built from the resolved attachment name, and the same
            // name becomes the attached file's name in the target folder.
            outputFileName = DocumentEmailer.BuildTempPDFFile(invoiceData.ReportName);
            PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
            // Points the PDF driver at the report file name, title and output path before
            // printing.
            PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, outputFileName);

            doc.Print();

            try
            {
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                    {
                        List<RecordDataInfo> recordData = new List<RecordDataInfo>();

                        recordData.Add(new RecordDataInfo("tblnme", OwnerTable));
                        recordData.Add(new RecordDataInfo("tblrec", invoiceData.ReferenceRecord.ToString()));
                        recordData.Add(new RecordDataInfo("prntbl", ParentTable));
                        recordData.Add(new RecordDataInfo("prnrec", invoiceData.ParentRecord.ToString()));

                        string _idref = string.Empty;
                        // Returns the new atchmt record number and its _idref, which the attdtl
                        // child row uses to refer back to it.
                        decimal transactionNumber = MiddleMan.AddNewParentRecord(transaction, "atchmt", recordData, out _idref);

                        string LiteralFileName = string.Empty;
                        string tableCommonName = string.Empty;
                        // Fixed display names for three owner tables; any other table takes its
                        // description from MiddleMan.fieldProps. EditAttachments uses the same
                        // mapping.
                        if (OwnerTable == "acrinv" )
                        {
                            tableCommonName = "AR Invoice";
                        }
                        else if (OwnerTable == "reqprp")
                        {
                            tableCommonName = "Request for Proposal";
                        }
                        else if (OwnerTable == "reqinf")
                        {
                            tableCommonName = "Request for Information";
                        }
                        if (tableCommonName.Length == 0)
                        {
                            tableCommonName = MiddleMan.fieldProps.Where(tableFields => tableFields.Value.TblNme == OwnerTable).Select(tableFields => new { tableFields.Value.TblDsc }).FirstOrDefault().TblDsc;
                        }

                        // The target path is built from the file name, parent table and display
                        // name, and the copy placed there is marked read-only.
                        LiteralFileName = FileIO.BuildTargetPath(System.IO.Path.GetFileName(outputFileName), ParentTable, tableCommonName, true, out string CWV_Dir);
                        System.IO.File.Copy(outputFileName, LiteralFileName);
                        System.IO.File.SetAttributes(LiteralFileName, System.IO.FileAttributes.ReadOnly);
                        List<RecordDataInfo> data = new List<RecordDataInfo>();
                        data.Add(new RecordDataInfo("_idref", _idref));
                        data.Add(new RecordDataInfo("recnum", transactionNumber.ToString()));
                        data.Add(new RecordDataInfo("target", LiteralFileName));
                        data.Add(new RecordDataInfo("dscrpt", invoiceData.ReportName));
                        data.Add(new RecordDataInfo("attusr", GlobalConstants.CurUsr));
                        data.Add(new RecordDataInfo("attdte", MBDate.CurDte()));

                        MiddleMan.AddNewChildRecord(transaction, "attdtl", data);

                        transaction.Commit();

                    }
                }

            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
            IsSuccessful = true;

            // Deletes the temporary PDF whether or not the database work succeeded.
            ZalriRix.MasterBuilder.IO.FileIO.Fil_Kil_Fle(outputFileName);

            return IsSuccessful;
        }

        /// <summary>
        /// Loads the user's method for the email source and the sender address for that method. The
        /// address fills 'Email from', is added to BCC when the copy option is checked, and is
        /// written as sntfrm in email history.
        /// </summary>
        private void Get_Connection_Info(NorveTor.SQL.Connection connection)
        {
            EmailMethod = EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.EmailCenter);
            txtEmailAddress.Text = EmailHandler.GetUsersEmailAddress(connection, GlobalConstants.CurUsr, EmailMethod);
            
        }

        /// <summary>
        /// The action buttons follow whether any row is checked, but a bad-printer lockdown keeps
        /// all four off.
        /// </summary>
        private void lstEmailRecipients_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            for (int i = 2; i < 6; i++)
            {
                this.Btn_Cmd[i].Enabled = lstEmailRecipients.CheckedItems.Count > 0;
            }
            if (isLockedDownForBadPrinter)
            {
                for (int i = 2; i < 6; i++)
                {
                    this.Btn_Cmd[i].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Resolves &lt;&lt;table.field&gt;&gt; tokens in entryText for the selected row, as the
        /// UpdateAll methods do for every row, opening a connection for each token. Text is
        /// examined only when it has both '&lt;&lt;' and '&gt;&gt;', and otherwise returned
        /// unchanged. A row must be selected.
        /// </summary>
        private string ReplaceFieldInText(string entryText)
        {
            string thisDefaultMessage = entryText;
            if (thisDefaultMessage.Contains("<<") && thisDefaultMessage.Contains(">>"))
            {

                foreach (string mt in messageTables)
                {
                    while (thisDefaultMessage.Contains("<<" + mt))
                    {
                        if (thisDefaultMessage.Length > (thisDefaultMessage.IndexOf("<<" + mt) + 15))
                        {
                            string fieldThisDefaultMessage = thisDefaultMessage.Substring(thisDefaultMessage.IndexOf("<<" + mt) + 9, Math.Min(thisDefaultMessage.Length, 6));
                            string newChangeText = string.Empty;
                            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                switch (mt)
                                {
                                    case "srvinv":
                                    case "acrinv":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultMessage, lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "actrec":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultMessage, lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "reccln":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultMessage, lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "jobphs":
                                        string selfPhase = MiddleMan.GetField(connection, "acrinv", "phsnum", lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        Dictionary<string, string> dict = new Dictionary<string, string>();
                                        dict.Add("recnum", lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString().ToString());
                                        dict.Add("phsnum", selfPhase);
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultMessage, dict);
                                        break;
                                }
                            }

                            string replacedMessage = thisDefaultMessage.Replace("<<" + mt + "." + fieldThisDefaultMessage + ">>", newChangeText);
                            if (replacedMessage == thisDefaultMessage)
                            {
                                break;
                            }
                            thisDefaultMessage = replacedMessage;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

            }
            return thisDefaultMessage;
        }
        /// <summary>
        /// Same resolution as ReplaceFieldInText, but for the row at itemIndex instead of the
        /// selected one; btnRefresh_Click uses it to re-resolve saved templates on rebuilt rows.
        /// </summary>
        private string ReplaceFieldInItemText(int itemIndex, string entryText)
        {
            string thisDefaultMessage = entryText;
            if (thisDefaultMessage.Contains("<<") && thisDefaultMessage.Contains(">>"))
            {

                foreach (string mt in messageTables)
                {
                    while (thisDefaultMessage.Contains("<<" + mt))
                    {
                        if (thisDefaultMessage.Length > (thisDefaultMessage.IndexOf("<<" + mt) + 15))
                        {
                            string fieldThisDefaultMessage = thisDefaultMessage.Substring(thisDefaultMessage.IndexOf("<<" + mt) + 9, Math.Min(thisDefaultMessage.Length, 6));
                            string newChangeText = string.Empty;
                            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                switch (mt)
                                {
                                    case "srvinv":
                                    case "acrinv":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultMessage, lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "actrec":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultMessage, lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "reccln":
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultMessage, lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "jobphs":
                                        string selfPhase = MiddleMan.GetField(connection, "acrinv", "phsnum", lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        Dictionary<string, string> dict = new Dictionary<string, string>();
                                        dict.Add("recnum", lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString().ToString());
                                        dict.Add("phsnum", selfPhase);
                                        newChangeText = MiddleMan.GetField(connection, mt, fieldThisDefaultMessage, dict);
                                        break;
                                }
                            }

                            string replacedMessage = thisDefaultMessage.Replace("<<" + mt + "." + fieldThisDefaultMessage + ">>", newChangeText);
                            if (replacedMessage == thisDefaultMessage)
                            {
                                break;
                            }
                            thisDefaultMessage = replacedMessage;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

            }
            return thisDefaultMessage;
        }

        private void btnSaveReportEmailSettings_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Wired to the list's MouseDown event. Finds the cell under the mouse, selects its row and
        /// opens the editor for that column: recipients for To, CC and BCC; subject, message and
        /// file name details for columns 8 to 10; attachments for column 11. Other columns only
        /// select the row.
        /// </summary>
        private void lstEmailRecipients_MouseUp(object sender, MouseEventArgs e)
        {
            Point clientPosition = lstEmailRecipients.PointToClient(Control.MousePosition);
            ListViewHitTestInfo listViewInfo = lstEmailRecipients.HitTest(clientPosition);
            if (listViewInfo.Item != null)
            {
                // IndexOf gives the column of the cell that was hit; a click in Email CC gives 6.
                int subItemIndex = listViewInfo.Item.SubItems.IndexOf(listViewInfo.SubItem);
                if (subItemIndex > -1)
                {
                    // Select row if nothing is selected
                    // or selected row is a different row
                    if ((lstEmailRecipients.SelectedItems == null || lstEmailRecipients.SelectedItems.Count == 0) ||
                        (listViewInfo.Item.Index != lstEmailRecipients.SelectedItems[0].Index))
                    {
                        lstEmailRecipients.Items[listViewInfo.Item.Index].Selected = true;
                    }

                    switch (subItemIndex)
                    {
                        case 5:
                        case 6:
                        case 7: //email address
                            EditRecipients();
                            break;
                        case 8:
                        case 9:
                        case 10: //message
                            EditDetails();
                            break;
                        case 11: //attachments
                            EditAttachments();
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Edits the selected row's To, CC and BCC in a dialog and, on OK, offers to copy them to
        /// other rows with the same client or job.
        /// </summary>
        private void EditRecipients()
        {
            using (EmailClientDocumentRecipients recipientsForm = new EmailClientDocumentRecipients())
            {
                recipientsForm.EmailTo = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailTo].Text;
                recipientsForm.EmailCC = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailCC].Text;
                recipientsForm.EmailBCC = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailBCC].Text;
                recipientsForm.OwnerTableName = this.OwnerTableName;
                recipientsForm.ClientRecord = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val();
                recipientsForm.JobRecord = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();
                // Kept so the edited row is left out of the copy list.
                decimal referenceRecord = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val();

                recipientsForm.ShowDialog(this);
                if (recipientsForm.DialogResult == DialogResult.OK)
                {
                    lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailTo].Text = recipientsForm.EmailTo;
                    lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailCC].Text = recipientsForm.EmailCC;
                    lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailBCC].Text = recipientsForm.EmailBCC;
                    
                    List<decimal> otherDocsToUpdate = new List<decimal>();
                    foreach (ListViewItem item in lstEmailRecipients.Items)
                    {
                        decimal thisReferenceRecord = item.SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val();
                        decimal thisclientRecord = item.SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val();
                        decimal thisJobRecord = item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();
                        if (thisReferenceRecord != referenceRecord)
                        {
                            // A row matches when it has the dialog's client record and that record
                            // is nonzero, or when it has no client and has the dialog's job
                            // record. With client 7, every other row of client 7 is offered.
                            if ((recipientsForm.ClientRecord != 0 && thisclientRecord == recipientsForm.ClientRecord) || (thisclientRecord == 0 && thisJobRecord == recipientsForm.JobRecord))
                            {
                                otherDocsToUpdate.Add(thisReferenceRecord);
                            }
                        }
                    }
                    if (otherDocsToUpdate.Count > 0)
                    {
                        if (MBMessageBox.mbMsgBox("Do you want to update the other recipients that have the same client or job?", 4) == MBMessageBox.mbYes)
                        {
                            foreach (ListViewItem item in lstEmailRecipients.Items)
                            {
                                decimal thisReferenceRecord = item.SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val();
                                if (otherDocsToUpdate.Contains(thisReferenceRecord))
                                {
                                    item.SubItems[(int)SubItems.EmailTo].Text = recipientsForm.EmailTo;
                                    item.SubItems[(int)SubItems.EmailCC].Text = recipientsForm.EmailCC;
                                    item.SubItems[(int)SubItems.EmailBCC].Text = recipientsForm.EmailBCC;
                                }
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Opens the selected row's subject, message and file name templates. On OK with UpdateAll
        /// set, the templates go to every row through the UpdateAll methods; otherwise only the
        /// selected row is resolved and has its templates stored.
        /// </summary>
        private void EditDetails()
        {
            using (EmailClientDocumentSettings detailForm = new EmailClientDocumentSettings())
            {
                detailForm.DefaultSubject = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultSubject].Text;
                detailForm.DefaultMessage = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultMessage].Text;
                detailForm.DefaultReportFileAttachement = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultFileName].Text;
                detailForm.ReferenceRecord = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val();
                detailForm.OwnerTableName = this.OwnerTableName;
                detailForm.ClientRecord = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val();
                detailForm.JobRecord = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();

                detailForm.ShowDialog(this);
                if (detailForm.DialogResult == DialogResult.OK)
                {
                    using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    { 
                        // The UpdateAll methods treat an empty template as 'use each row's own',
                        // so a field cleared in the dialog leaves every row on its previous
                        // template.
                        if (detailForm.UpdateAll == true)
                        {
                            UpdateAllSubjects(connection, detailForm.DefaultSubject);
                            UpdateAllMessages(connection, detailForm.DefaultMessage);
                            UpdateAllFileNames(connection, detailForm.DefaultReportFileAttachement);

                        }
                        else
                        {
                            // Resolved text goes to the visible columns and the raw template to
                            // the default columns, so a refresh can resolve it again.
                            string changeText = ReplaceFieldInText(detailForm.DefaultReportFileAttachement);
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReportAttachmentName].Text = changeText;
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultFileName].Text = detailForm.DefaultReportFileAttachement;

                            changeText = ReplaceFieldInText(detailForm.DefaultSubject);
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailSubject].Text = changeText;
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultSubject].Text = detailForm.DefaultSubject;

                            changeText = ReplaceFieldInText(detailForm.DefaultMessage);
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailMessage].Text = changeText;
                            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultMessage].Text = detailForm.DefaultMessage;
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Opens the attachment picker for the selected document, then stores the picked attachment
        /// record numbers, tab-separated, in the hidden column and their count in More Attachments.
        /// </summary>
        private void EditAttachments()
        {
            DropManager attachmentManager = new DropManager();
            attachmentManager.OwnerTable = this.OwnerTableName;
            attachmentManager.OwnerRecord = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val();
            // Service documents attach under the client (reccln), other documents under the job
            // (actrec).
            if (OwnerTableName == "srvinv")
            {
                attachmentManager.ParentTable = "reccln";
                attachmentManager.ParentRecord = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val();
            }
            else
            {
                attachmentManager.ParentTable = "actrec";
                attachmentManager.ParentRecord = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();
            }
            string tableCommonName = string.Empty;
            if (OwnerTableName == "acrinv")
            {
                tableCommonName = "AR Invoice";
            }
            else if (OwnerTableName == "reqprp")
            {
                tableCommonName = "Request for Proposal";
            }
            else if (OwnerTableName == "reqinf")
            {
                tableCommonName = "Request for Information";
            }
            if (tableCommonName.Length == 0)
            {
                tableCommonName = MiddleMan.fieldProps.Where(tableFields => tableFields.Value.TblNme == OwnerTableName).Select(tableFields => new { tableFields.Value.TblDsc }).FirstOrDefault().TblDsc;
            }

            attachmentManager.CommonNameOfOwnerTable = tableCommonName;
            attachmentManager.OwnerRecordTransNumber = string.Empty;


            attachmentManager.IsEmailFormAttachmentSelection = true;
            // The picker form works on this manager; after it closes, the manager's
            // AttachedRecords carries the IsSelectedForEmailForm flags read below.
            Attachments.DefInstance.SetDropManager(attachmentManager);
            FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);
            int selectedAttachments = attachmentManager.AttachedRecords.Where(x => x.IsSelectedForEmailForm).Count();
            
            string attachmentRecords = string.Empty;
            string delimit = string.Empty;
            // Records are joined with tabs, so records 11 and 12 give '11', a tab and '12';
            // EmailDocuments and GetExistingItem split the text the same way.
            foreach (var item in attachmentManager.AttachedRecords.Where(x => x.IsSelectedForEmailForm))
            {
                attachmentRecords += delimit + item.RecordNumber.ToString();
                delimit = MBString.Chr(9);
            }
            string selectedAttachmentsMessage = string.Empty;
            // With nothing picked, the count column is blank rather than 0.
            if (selectedAttachments > 0)
            {
                selectedAttachmentsMessage = selectedAttachments.ToString();
            }
            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.AdditionalAttachments].Text = selectedAttachmentsMessage;
            lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.AttachmentRecords].Text = attachmentRecords;
            // The row index is saved so the same row can be selected again at the end.
            int itemIndex = lstEmailRecipients.SelectedIndices[0];
            ZalriRix.MasterBuilder.Reporting.DistributionListManager.SetAttachmentList(attachmentManager.AttachedRecords);
            attachmentManager.Dispose();
            lstEmailRecipients.Items[itemIndex].Selected = true;
        }

        private void EmailClientDocumentBulk_FormClosed(object sender, FormClosedEventArgs e)
        {
            FormManager.Frm_Unl_Glb(this);
        }

        /// <summary>
        /// Sets the sorter's comparison mode for the clicked column, then reverses the order when
        /// the same column is clicked again or starts ascending on a new column, sorts and draws
        /// the sort arrow.
        /// </summary>
        private void lstEmailRecipients_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == (int)SubItems.LastEmailedDate || e.Column == (int)SubItems.LastPrintedDate)
            {
                listViewColumnSorter.IsDateColumn = true;
            }
            else if (e.Column == (int)SubItems.Amount)
            {
                listViewColumnSorter.IsNumericColumn = true;
            }
            else
            {
                listViewColumnSorter.IsDateColumn = false;
                listViewColumnSorter.IsNumericColumn = false;
            }
            if (e.Column == listViewColumnSorter.SortColumn)
            {
                if (listViewColumnSorter.OrderOfSort == SortOrder.Ascending)
                    listViewColumnSorter.OrderOfSort = SortOrder.Descending;
                else
                    listViewColumnSorter.OrderOfSort = SortOrder.Ascending;
            }
            else
            {
                listViewColumnSorter.SortColumn = e.Column;
                listViewColumnSorter.OrderOfSort = SortOrder.Ascending;
            }
            lstEmailRecipients.Sort();
            ZalriRix.MasterBuilder.Forms.BankFeeds.ListViewExtensions.SetSortIcon(this.lstEmailRecipients, listViewColumnSorter.SortColumn, listViewColumnSorter.OrderOfSort);

        }

        /// <summary>
        /// The menu and shortcut entries act on the selected row and do nothing when no row is
        /// selected.
        /// </summary>
        private void Mnu_EditRecipients_Click(object sender, EventArgs e)
        {
            if (lstEmailRecipients.SelectedItems.Count > 0)
            {
                EditRecipients();
            }
        }

        private void Mnu_EditDetail_Click(object sender, EventArgs e)
        {
            if (lstEmailRecipients.SelectedItems.Count > 0)
            {
                EditDetails();
            }
        }

        private void Mnu_EditAttachments_Click(object sender, EventArgs e)
        {
            if (lstEmailRecipients.SelectedItems.Count > 0)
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
            using (ZalriRix.HelpViewer.HelpManager h = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                h.ShowHelp(this.HelpContextID);
            }
        }

        /// <summary>
        /// Checking rows raises ItemChecked, which enables the action buttons.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                item.Checked = true;
            }
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                item.Checked = false;
            }
        }

        /// <summary>
        /// Previews the selected row's document alone: the original query's filter is narrowed to
        /// that record, the report is shown in a previewer with drill-down, and RptSql is restored.
        /// Nothing happens without a selected row.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (lstEmailRecipients.SelectedItems.Count > 0)
            {
                string queryfields = string.Empty;
                string querytables = string.Empty;
                string querywhere = string.Empty;
                string queryorderby = string.Empty;
                string invoiceTable = string.Empty;

                JobSecurity.GetSQLParts(OriginalQuery, out queryfields, out querytables, out querywhere, out queryorderby);

                ReportUtilities.ResetReportFile();

                if (IsService == true)
                {
                    invoiceTable = "srvinv";
                }
                else
                {
                    invoiceTable = "acrinv";
                }
                // With an original filter F, table acrinv and record 42 this gives 'F And
                // acrinv.recnum = 42'; with no filter it gives ' acrinv.recnum = 42'.
                string subWhere = querywhere;
                if (subWhere.Length > 0)
                {
                    subWhere = subWhere + " And";
                }
                subWhere = subWhere + " " + invoiceTable + ".recnum = " + lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val().ToString();

                GlobalValues.RptSql = "Select " + queryfields + " from " + querytables;
                GlobalValues.RptSql = GlobalValues.RptSql + " Where " + subWhere;
                if (queryorderby.Length > 0)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + queryorderby;
                }
                EnableControls(false);
                ReportInitializer reportIntl = new ReportInitializer();
                GlobalValues.strUserID = GlobalConstants.CurUsr;

                ZalriRix.DrillDown.Controller ufController = null;
                ufController = new ZalriRix.DrillDown.Controller(DatabaseConnection.singleton.Database);
                ufController.Init(AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Professional);
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Runs with a preview target instead of the printer, using the same report
                    // data as printing.
                    reportIntl.Init_Report(connection, reportIntializer.DocumentSettingForEmail.ReportData, ufController, new ReportPreviewer(), false, true);
                }
                EnableControls(true);

                GlobalValues.RptSql = OriginalQuery;
            }
        }

        /// <summary>
        /// Checks the rows with no Email To, which the combined modes would only print; rows that
        /// are already checked stay checked.
        /// </summary>
        private void btnSelectAllPrint_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                if(item.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
                {
                    item.Checked = true;
                }
            }
        }

        /// <summary>
        /// Opens the invoice table form for the selected document, passing its record number
        /// through GlobalConstants.DlgDrl.
        /// </summary>
        private void cmdDrillDown_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (lstEmailRecipients.SelectedItems.Count > 0)
            {
                GlobalConstants.DlgDrl = lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReferenceRecord].Text;

                GlobalConstants.QryGrd = 0;
                if (IsService == true)
                {
                    FormManager.Frm_Shw_Tbl("srvinv");
                }
                else
                {
                    FormManager.Frm_Shw_Tbl("acrinv");
                }
            }
        }

        /// <summary>
        /// Re-reads the documents for the current query while keeping the user's per-row edits.
        /// Each row is saved first and the list is rebuilt as on load; rows whose reference record
        /// is still present then get back their check mark, addresses, templates and still-existing
        /// attachments, with templates resolved again against fresh data.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            // Snapshot tuples from GetExistingItem; the nested Others part holds the file name,
            // attachments and the four default columns.
            List<(bool IsChecked, decimal ReferenceRecord, string Email, string CC, string BCC, string Subject, string Message, (string FileName, List<decimal> Attachments, string EmailDefault, string DefaultSubject, string DefaultMessage, string DefaultFileName) Others)> currentData = new List<(bool IsChecked, decimal ReferenceRecord, string Email, string CC, string BCC, string Subject, string Message, (string FileName, List<decimal> Attachments, string EmailDefault, string DefaultSubject, string DefaultMessage, string DefaultFileName) Others)>();

            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                currentData.Add(GetExistingItem(item));
            }

            lstEmailRecipients.Items.Clear();
            string invoiceTable = string.Empty;
            string childHistoryTable = string.Empty;
            if (IsService == true)
            {
                invoiceTable = "srvinv";
                childHistoryTable = "srvhst";
            }
            else
            {
                invoiceTable = "acrinv";
                childHistoryTable = "acrhst";
            }

            string queryfields = string.Empty;
            string querytables = string.Empty;
            string querywhere = string.Empty;
            string queryorderby = string.Empty;

            // Uses GlobalValues.RptSql as it stands, split into tables and where clause for the
            // data query.
            JobSecurity.GetSQLParts(GlobalValues.RptSql, out queryfields, out querytables, out querywhere, out queryorderby);

            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // When no documents come back, AvailableDocumentsData keeps its old content and
                // the list stays empty.
                List<DocumentData> records = reportIntializer.GetEmailDocumentsData(connection, IsService, querytables, querywhere);
                if (records != null && records.Count > 0)
                {
                    AvailableDocumentsData = records;
                    foreach (var item in AvailableDocumentsData)
                    {
                        ListViewItem listItem = new ListViewItem();
                        listItem.Text = item.JobName;
                        listItem.SubItems.Add(item.ClientName);
                        listItem.SubItems.Add(item.InvoiceNumber);
                        listItem.SubItems.Add(item.OrderNumber);
                        listItem.SubItems.Add(MBString.Str_Fmt_Num(item.Amount));
                        listItem.SubItems.Add(item.Email);
                        listItem.SubItems.Add("");
                        listItem.SubItems.Add("");
                        listItem.SubItems.Add(thisDefaultSubject);
                        listItem.SubItems.Add(thisDefaultMessage);
                        listItem.SubItems.Add(thisDefaultReportName);
                        listItem.SubItems.Add("");
                        listItem.SubItems.Add(item.PrintDate);
                        listItem.SubItems.Add(item.EmailSentDate);
                        listItem.SubItems.Add(item.SentFrom);
                        listItem.SubItems.Add(item.SentTo);
                        listItem.SubItems.Add(item.ReferenceRecord.ToString());
                        listItem.SubItems.Add("");
                        listItem.SubItems.Add(item.JobNumber.ToString());
                        listItem.SubItems.Add(item.ClientNumber.ToString());
                        listItem.SubItems.Add(item.Email);
                        listItem.SubItems.Add(thisDefaultSubject);
                        listItem.SubItems.Add(thisDefaultMessage);
                        listItem.SubItems.Add(thisDefaultReportName);

                        lstEmailRecipients.Items.Add(listItem);
                    }

                    foreach (ListViewItem lvi in lstEmailRecipients.Items)
                    {
                        string tbl = "clneml";
                        decimal clientRecord = MBString.Str_Num_Val(lvi.SubItems[(int)SubItems.ClientRecord].Text);
                        if (clientRecord == 0)
                        {
                            tbl = "jobeml";
                            clientRecord = MBString.Str_Num_Val(lvi.SubItems[(int)SubItems.JobRecord].Text);
                        }

                        string fieldName = "sentto,sentcc,sntbcc";
                        // Unlike the load handler, this reads the address fields by record number
                        // with GetField, as one tab-separated string split into To, CC and BCC.
                        string sql = MiddleMan.GetField(connection, tbl, fieldName, clientRecord.ToString(), "recnum");

                        if (sql.Length > 0)
                        {
                            lvi.SubItems[(int)SubItems.EmailTo].Text = MBString.Str_Nxt_Stx(ref sql, "\t");
                            lvi.SubItems[(int)SubItems.EmailCC].Text = MBString.Str_Nxt_Stx(ref sql, "\t");
                            lvi.SubItems[(int)SubItems.EmailBCC].Text = MBString.Str_Nxt_Stx(ref sql, "\t");
                        }
                    }

                    lstEmailRecipients.Items[0].Selected = true;

                    UpdateAllSubjects(connection, thisDefaultSubject);
                    UpdateAllMessages(connection, thisDefaultMessage);
                    UpdateAllFileNames(connection, thisDefaultReportName);
                }

                foreach (ListViewItem item in lstEmailRecipients.Items)
                {
                    // Find returns the default tuple when no snapshot has this record, and its
                    // ReferenceRecord of 0 fails the check below for any nonzero record.
                    var x = currentData.Find(existing => existing.ReferenceRecord == item.SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val());
                    if (x.ReferenceRecord == item.SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val())
                    {
                        item.Checked = x.IsChecked;
                        // A blank saved To does not overwrite an address found in the database.
                        if (x.Email.Length > 0)
                            item.SubItems[(int)SubItems.EmailTo].Text = x.Email;

                        item.SubItems[(int)SubItems.EmailDefault].Text = x.Others.EmailDefault;

                        item.SubItems[(int)SubItems.EmailCC].Text = x.CC;
                        item.SubItems[(int)SubItems.EmailBCC].Text = x.BCC;
                        item.SubItems[(int)SubItems.EmailSubject].Text = x.Subject;
                        item.SubItems[(int)SubItems.EmailMessage].Text = x.Message;
                        item.SubItems[(int)SubItems.ReportAttachmentName].Text = x.Others.FileName;

                        string attachments = string.Empty;
                        string attachmentDelimit = string.Empty;
                        int selectedAttachments = 0;
                        // Only attachments that still exist in atchmt for this owner table are
                        // restored, and the count shown is that of the remaining ones.
                        foreach (decimal attachmentRecord in x.Others.Attachments)
                        {
                            Dictionary<string, string> tblInfo = new Dictionary<string, string>();
                            tblInfo.Add("tblnme", OwnerTableName);
                            tblInfo.Add("recnum", attachmentRecord.ToString());
                            if (MiddleMan.RecordExists(connection, "atchmt", tblInfo))
                            {
                                attachments += attachmentDelimit + attachmentRecord.ToString();
                                attachmentDelimit = MBString.Chr(9);
                                selectedAttachments++;
                            }
                        }
                        item.SubItems[(int)SubItems.AttachmentRecords].Text = attachments;
                        if (selectedAttachments > 0)
                        {
                            item.SubItems[(int)SubItems.AdditionalAttachments].Text = selectedAttachments.ToString();
                        }

                        item.SubItems[(int)SubItems.DefaultSubject].Text = x.Others.DefaultSubject;
                        item.SubItems[(int)SubItems.DefaultMessage].Text = x.Others.DefaultMessage;
                        item.SubItems[(int)SubItems.DefaultFileName].Text = x.Others.DefaultFileName;

                        // Subject, message and file name are resolved again from the saved
                        // templates, replacing the values copied just above.
                        string changeText = ReplaceFieldInItemText(item.Index, x.Others.DefaultSubject);
                        item.SubItems[(int)SubItems.EmailSubject].Text = changeText;

                        changeText = ReplaceFieldInItemText(item.Index, x.Others.DefaultMessage);
                        item.SubItems[(int)SubItems.EmailMessage].Text = changeText;

                        changeText = ReplaceFieldInItemText(item.Index, x.Others.DefaultFileName);
                        item.SubItems[(int)SubItems.ReportAttachmentName].Text = changeText;
                    }
                }
                // Selects the first row when any exist, so edit actions have a target.
                if (lstEmailRecipients.Items.Count > 0)
                {
                    lstEmailRecipients.Items[0].Selected = true;
                }
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Copies a row's state into a tuple that btnRefresh_Click keeps across the list rebuild;
        /// attachment records are parsed from the tab-separated hidden column, skipping empty
        /// pieces.
        /// </summary>
        private static (bool IsChecked, decimal ReferenceRecord, string Email, string CC, string BCC, string Subject, string Message, (string FileName, List<decimal> Attachments, string EmailDefault, string DefaultSubject, string DefaultMessage, string DefaultFileName) Others) GetExistingItem(ListViewItem item)
        {
            bool isChecked = false;
            decimal referenceRecord = default;
            string email = string.Empty;
            string email_CC = string.Empty;
            string email_BCC = string.Empty;
            string email_Subject = string.Empty;
            string email_Message = string.Empty;
            string attachment_FileName = string.Empty;
            List<decimal> attachmentRecords = new List<decimal>();
            string email_Default = string.Empty;
            string default_Subject = string.Empty;
            string default_Message = string.Empty;
            string default_FileName = string.Empty;

            isChecked = item.Checked;
            referenceRecord = item.SubItems[(int)SubItems.ReferenceRecord].Text.Str_Num_Val();
            email = item.SubItems[(int)SubItems.EmailTo].Text;
            email_CC = item.SubItems[(int)SubItems.EmailCC].Text;
            email_BCC = item.SubItems[(int)SubItems.EmailBCC].Text;
            email_Subject = item.SubItems[(int)SubItems.EmailSubject].Text;
            email_Message = item.SubItems[(int)SubItems.EmailMessage].Text;
            attachment_FileName = item.SubItems[(int)SubItems.ReportAttachmentName].Text;

            string attachments = item.SubItems[(int)SubItems.AttachmentRecords].Text;
            while (attachments.Length > 0)
            {
                string att = MBString.Str_Nxt_Stx(ref attachments, MBString.Chr(9));
                if (att.Length > 0)
                {
                    attachmentRecords.Add(att.Str_Num_Val());
                }
            }
            email_Default = item.SubItems[(int)SubItems.EmailDefault].Text;
            default_Subject = item.SubItems[(int)SubItems.DefaultSubject].Text;
            default_Message = item.SubItems[(int)SubItems.DefaultMessage].Text;
            default_FileName = item.SubItems[(int)SubItems.DefaultFileName].Text;
            return (isChecked, referenceRecord, email, email_CC, email_BCC, email_Subject, email_Message,
                (attachment_FileName, attachmentRecords, email_Default, default_Subject, default_Message, default_FileName));
        }

        /// <summary>
        /// Rebuilds the print settings for the printer just chosen.
        /// </summary>
        private void PrinterList_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetupSelectedPrinter(PrinterList.Text);
        }
        /// <summary>
        /// Splices the chosen printer's properties into
        /// reportIntializer.DocumentSettingForEmail.ReportData. It keeps the first three tab fields
        /// of the leading segment and the text remaining after Str_Nxt_Str with 5 and CHR165.
        /// Ignored while loading. A printer whose properties cannot be read, or that reports no
        /// paper sizes, locks the printing buttons.
        /// </summary>
        private void SetupSelectedPrinter(string printerName)
        {
            if (!isLoading)
            {
                string currentData = reportIntializer.DocumentSettingForEmail.ReportData;
                // Requires ReportData to contain CHR165; the leading segment is cut at its first
                // occurrence.
                string partOne = currentData.Substring(0, currentData.IndexOf(GlobalValues.CHR165));
                string comboPortraitLandscape = MBString.Str_Nxt_Stx(ref partOne, "\t");
                string comboCollatedIndicator = MBString.Str_Nxt_Stx(ref partOne, "\t");
                string comboValueInAllCapsIndicator = MBString.Str_Nxt_Stx(ref partOne, "\t");
                // Only the orientation, collation and caps fields are kept, each followed by a
                // tab, so fields a, b and c become 'a', tab, 'b', tab, 'c', tab.
                partOne = comboPortraitLandscape + "\t" + comboCollatedIndicator + "\t" + comboValueInAllCapsIndicator + "\t";

                string partOfCurrentData = currentData;
                // partOfCurrentData keeps the text that Str_Nxt_Str leaves after the call with 5
                // and CHR165; it is appended after the new printer segment.
                MBString.Str_Nxt_Str(5, ref partOfCurrentData, GlobalValues.CHR165);

                ZalriRix.MasterBuilder.CodePort.Controls.PrinterProps printerProps = ReportPrinting.DefInstance.repDefMan.GetPrinterProperties(printerName);

                // Without properties nothing is rebuilt and the existing report data stays as it
                // is.
                if (printerProps == null)
                {
                    LockDownForBadPrinter();
                    return;
                }

                // New segment layout: printer name and CHR165, then 'P' or 'L' with two commas,
                // '1,', tray and comma, resolution and comma when paper sizes exist, size and
                // CHR165, '1' and CHR165, and two more CHR165. For a portrait printer with tray T,
                // resolution R and size S this is name CHR165 'P,,1,T,R,S' CHR165 '1' CHR165
                // CHR165 CHR165.
                string newData = PrinterList.Text + GlobalValues.CHR165;
                // Orientation comes from the report printing form's state, not from this printer.
                if (ReportPrinting.DefInstance._isPortrait)
                {
                    newData = newData + "P" + ",,";
                }
                else
                {
                    newData = newData + "L" + ",,";
                }
                newData = newData + "1" + ",";
                newData = newData + printerProps.defaultTray + ",";
                if (printerProps.PaperSizes.Count > 0)
                {
                    // A 'CUSTOM' default resolution, in any letter case, is replaced by the
                    // printer's custom value.
                    if (printerProps.defaultResolution.ToUpper() == "CUSTOM")
                    {
                        newData = newData + printerProps.customResolution + ",";
                    }
                    else
                    {
                        newData = newData + printerProps.defaultResolution + ",";
                    }

                    RestoreButtonEnablements();
                }
                else
                {
                    // With no paper sizes the buttons are locked, yet the segment is still built,
                    // without the resolution field.
                    LockDownForBadPrinter();
                }
                newData = newData + printerProps.defaultSize + GlobalValues.CHR165;
                newData = newData + "1" + GlobalValues.CHR165;
                newData = newData + GlobalValues.CHR165 + GlobalValues.CHR165;
                reportIntializer.DocumentSettingForEmail.ReportData = partOne + newData + partOfCurrentData;
            }
        }

        /// <summary>
        /// Warns about the selection and disables Email and Print All, Email and Print Non-Email
        /// Only and Print, leaving Email as it is. Does nothing while loading.
        /// </summary>
        private void LockDownForBadPrinter()
        {
            if (isLoading)
                return;
            isLockedDownForBadPrinter = true;
            MBMessageBox.mbMsgBox("The system was unable to read the properties of the selected printer. Please select a different printer.");
            for (int i = 3; i < 6; i++)
            {
                this.Btn_Cmd[i].Enabled = false;
            }
        }

        /// <summary>
        /// Clears the lockdown and lets buttons 3 to 5 follow whether any row is checked.
        /// </summary>
        private void RestoreButtonEnablements()
        {
            isLockedDownForBadPrinter = false;
            for (int i = 3; i < 6; i++)
            {
                this.Btn_Cmd[i].Enabled = lstEmailRecipients.CheckedItems.Count > 0;
            }
        }

        /// <summary>
        /// For supervisors, offers to store the box's new state as the report's default under the
        /// same padded key the load handler reads; for other users the change lasts only for this
        /// session.
        /// </summary>
        private void chk_SaveAsAttachment_Click(object sender, EventArgs e)
        {

            if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                string textMessage = "Do you want to save this selection as a default for this report?";
                if (MBMessageBox.mbMsgBox(textMessage, 4) == MBMessageBox.mbYes) // 6: yes button
                {
                    // Built exactly as in the load handler, so both refer to the same MscTbl row.
                    string fieldToSearch = MBString.Str_Pad_Wrd("DocumentEmailAttachmentSetting" + GlobalValues.RptFnm.ToUpper(), 150, false).ToUpper();
                    using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                            {
                                // bool.ToString gives 'True' or 'False', which the load handler
                                // compares against 'TRUE' after upper-casing.
                                string newChangeText = this.chk_SaveAsAttachment.Checked.ToString();
                                // Writes the value into dtalin of the MscTbl row whose dtanme
                                // matches the key, then commits.
                                ZalriRix.DataAccess.MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", newChangeText, fieldToSearch, "dtanme");
                                transaction.Commit();
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
                        {
                            // Only SQL exceptions are caught here; the error is logged and shown
                            // to the user.
                            Log.Exception(ex);
                            ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                        }
                    }                  
                }
            }
        }

        /// <summary>
        /// Disposes the designer components together with the form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.Button _Btn_Cmd_1;
        private System.Windows.Forms.Button _Btn_Cmd_2;
        private System.Windows.Forms.Button _Btn_Cmd_3;
        private System.Windows.Forms.Button _Btn_Cmd_4;
        private System.Windows.Forms.Button _Btn_Cmd_5;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlRecipients;
        private System.Windows.Forms.Panel pnl_EmailOptions;
        private System.Windows.Forms.RadioButton _optPriority_3;
        private System.Windows.Forms.RadioButton _optPriority_2;
        private System.Windows.Forms.RadioButton _optPriority_1;
        public VbxCheckBox chk_Receipt;
        public System.Windows.Forms.Label Label3;
        private MbListView lstEmailRecipients;
        private System.Windows.Forms.ColumnHeader jobName;
        private System.Windows.Forms.ColumnHeader clientName;
        private System.Windows.Forms.ColumnHeader refNumber;
        private System.Windows.Forms.ColumnHeader orderNumber;
        private System.Windows.Forms.ColumnHeader amount;
        private System.Windows.Forms.ColumnHeader emailTo;
        private System.Windows.Forms.ColumnHeader emailCC;
        private System.Windows.Forms.ColumnHeader emailBCC;
        private System.Windows.Forms.ColumnHeader emailSubject;
        private System.Windows.Forms.ColumnHeader emailMessage;
        private System.Windows.Forms.ColumnHeader reportAttachmentName;
        private System.Windows.Forms.ColumnHeader additionalAttachments;
        private System.Windows.Forms.ColumnHeader printDate;
        private System.Windows.Forms.ColumnHeader sentDate;
        private System.Windows.Forms.ColumnHeader sentFrom;
        private System.Windows.Forms.ColumnHeader sentTo;
        private System.Windows.Forms.ColumnHeader refRecord;
        private System.Windows.Forms.ColumnHeader attachmentRecords;
        private System.Windows.Forms.ColumnHeader jobRecord;
        private System.Windows.Forms.ColumnHeader clientRecord;
        private System.Windows.Forms.ColumnHeader emailDefault;
        private System.Windows.Forms.ColumnHeader defaultSubject;
        private System.Windows.Forms.ColumnHeader defaultMessage;
        private System.Windows.Forms.ColumnHeader defaultFileName;
        private VbxCheckBox chk_SaveAsAttachment;
        private System.Windows.Forms.Panel panel2;
        public VbxTextBox txtEmailAddress;
        public System.Windows.Forms.Button cmd_ChangeEmail;
        private System.Windows.Forms.Label label9;
        public VbxCheckBox chk_SendCopy;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.Panel pnlOptions;
        private System.Windows.Forms.Panel pnlSaveAsAttachment;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        private System.Windows.Forms.ToolStripMenuItem Mnu_EditSelectedLine;
        private System.Windows.Forms.ToolStripMenuItem Mnu_EditRecipients;
        private System.Windows.Forms.ToolStripMenuItem Mnu_EditDetail;
        private System.Windows.Forms.ToolStripMenuItem Mnu_EditAttachments;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.Button btnClearAll;
        private System.Windows.Forms.Label lblEmailOptions;
        public System.Windows.Forms.Button cmdDrillDown;
        public System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnSelectAll;
        public System.Windows.Forms.Label label8;
        /// <summary>
        /// Printer picker whose selection drives SetupSelectedPrinter and the printer used by
        /// PrintedDocuments.
        /// </summary>
        internal MBPrinterCombo PrinterList;

        /// <summary>
        /// Designer layout that builds the controls and wires their events. The list's columns are
        /// added in SubItems order with the helper columns hidden at width 0, and the list's
        /// MouseDown event is routed to lstEmailRecipients_MouseUp.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmd_ChangeEmail = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.cmdDrillDown = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this._Btn_Cmd_1 = new System.Windows.Forms.Button();
            this._Btn_Cmd_2 = new System.Windows.Forms.Button();
            this._Btn_Cmd_4 = new System.Windows.Forms.Button();
            this._Btn_Cmd_5 = new System.Windows.Forms.Button();
            this._Btn_Cmd_3 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chk_SaveAsAttachment = new VbxCheckBox();
            this.pnlRecipients = new System.Windows.Forms.Panel();
            this.btnPreview = new System.Windows.Forms.Button();
            this.lstEmailRecipients = new MbListView(this.components);
            this.jobName = new System.Windows.Forms.ColumnHeader();
            this.clientName = new System.Windows.Forms.ColumnHeader();
            this.refNumber = new System.Windows.Forms.ColumnHeader();
            this.orderNumber = new System.Windows.Forms.ColumnHeader();
            this.amount = new System.Windows.Forms.ColumnHeader();
            this.emailTo = new System.Windows.Forms.ColumnHeader();
            this.emailCC = new System.Windows.Forms.ColumnHeader();
            this.emailBCC = new System.Windows.Forms.ColumnHeader();
            this.emailSubject = new System.Windows.Forms.ColumnHeader();
            this.emailMessage = new System.Windows.Forms.ColumnHeader();
            this.reportAttachmentName = new System.Windows.Forms.ColumnHeader();
            this.additionalAttachments = new System.Windows.Forms.ColumnHeader();
            this.printDate = new System.Windows.Forms.ColumnHeader();
            this.sentDate = new System.Windows.Forms.ColumnHeader();
            this.sentFrom = new System.Windows.Forms.ColumnHeader();
            this.sentTo = new System.Windows.Forms.ColumnHeader();
            this.refRecord = new System.Windows.Forms.ColumnHeader();
            this.attachmentRecords = new System.Windows.Forms.ColumnHeader();
            this.jobRecord = new System.Windows.Forms.ColumnHeader();
            this.clientRecord = new System.Windows.Forms.ColumnHeader();
            this.emailDefault = new System.Windows.Forms.ColumnHeader();
            this.defaultSubject = new System.Windows.Forms.ColumnHeader();
            this.defaultMessage = new System.Windows.Forms.ColumnHeader();
            this.defaultFileName = new System.Windows.Forms.ColumnHeader();
            this.pnl_EmailOptions = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtEmailAddress = new VbxTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.lblEmailOptions = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this._optPriority_3 = new System.Windows.Forms.RadioButton();
            this.chk_Receipt = new VbxCheckBox();
            this._optPriority_2 = new System.Windows.Forms.RadioButton();
            this.chk_SendCopy = new VbxCheckBox();
            this._optPriority_1 = new System.Windows.Forms.RadioButton();
            this.pnlSaveAsAttachment = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.PrinterList = new MBPrinterCombo();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSelectedLine = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditRecipients = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditAttachments = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.pnlRecipients.SuspendLayout();
            this.pnl_EmailOptions.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlOptions.SuspendLayout();
            this.pnlSaveAsAttachment.SuspendLayout();
            this.MainMenu1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmd_ChangeEmail
            // 
            this.cmd_ChangeEmail.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_ChangeEmail.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_ChangeEmail.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_ChangeEmail.Location = new System.Drawing.Point(335, 2);
            this.cmd_ChangeEmail.Name = "cmd_ChangeEmail";
            this.cmd_ChangeEmail.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_ChangeEmail.Size = new System.Drawing.Size(100, 25);
            this.cmd_ChangeEmail.TabIndex = 2;
            this.cmd_ChangeEmail.Text = "Email Settings";
            this.ToolTip1.SetToolTip(this.cmd_ChangeEmail, "View or change the email settings used for emailing reports");
            this.cmd_ChangeEmail.UseVisualStyleBackColor = true;
            this.cmd_ChangeEmail.Click += new System.EventHandler(this.cmd_ChangeEmail_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectAll.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSelectAll.Location = new System.Drawing.Point(13, 10);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSelectAll.Size = new System.Drawing.Size(84, 25);
            this.btnSelectAll.TabIndex = 1;
            this.btnSelectAll.Text = "Select All ";
            this.ToolTip1.SetToolTip(this.btnSelectAll, "Select all documents");
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnClearAll
            // 
            this.btnClearAll.BackColor = System.Drawing.SystemColors.Control;
            this.btnClearAll.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnClearAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnClearAll.Location = new System.Drawing.Point(100, 10);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnClearAll.Size = new System.Drawing.Size(80, 25);
            this.btnClearAll.TabIndex = 2;
            this.btnClearAll.Text = "Clear All";
            this.ToolTip1.SetToolTip(this.btnClearAll, "Clear selection of documents in the current view");
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // cmdDrillDown
            // 
            this.cmdDrillDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cmdDrillDown.BackColor = System.Drawing.SystemColors.Control;
            this.cmdDrillDown.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmdDrillDown.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdDrillDown.Location = new System.Drawing.Point(562, 10);
            this.cmdDrillDown.Name = "cmdDrillDown";
            this.cmdDrillDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmdDrillDown.Size = new System.Drawing.Size(90, 25);
            this.cmdDrillDown.TabIndex = 4;
            this.cmdDrillDown.Text = "Drill Down";
            this.ToolTip1.SetToolTip(this.cmdDrillDown, "Display invoice record");
            this.cmdDrillDown.UseVisualStyleBackColor = true;
            this.cmdDrillDown.Click += new System.EventHandler(this.cmdDrillDown_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnRefresh.BackColor = System.Drawing.SystemColors.Control;
            this.btnRefresh.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRefresh.Image = ZalriRix.MasterBuilder.Properties.Resources.Refresh_Blue;
            this.btnRefresh.Location = new System.Drawing.Point(521, 10);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnRefresh.Size = new System.Drawing.Size(37, 25);
            this.btnRefresh.TabIndex = 3;
            this.ToolTip1.SetToolTip(this.btnRefresh, "Refresh document list");
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // _Btn_Cmd_1
            // 
            this._Btn_Cmd_1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._Btn_Cmd_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Cmd_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Cmd_1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._Btn_Cmd_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Cmd_1.Location = new System.Drawing.Point(690, 2);
            this._Btn_Cmd_1.Name = "_Btn_Cmd_1";
            this._Btn_Cmd_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Cmd_1.Size = new System.Drawing.Size(80, 25);
            this._Btn_Cmd_1.TabIndex = 4;
            this._Btn_Cmd_1.Text = "Close";
            this.ToolTip1.SetToolTip(this._Btn_Cmd_1, "Close this screen");
            this._Btn_Cmd_1.UseVisualStyleBackColor = true;
            this._Btn_Cmd_1.Click += new System.EventHandler(this.Btn_Cmd_Click);
            // 
            // _Btn_Cmd_2
            // 
            this._Btn_Cmd_2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._Btn_Cmd_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Cmd_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Cmd_2.Enabled = false;
            this._Btn_Cmd_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Cmd_2.Location = new System.Drawing.Point(607, 2);
            this._Btn_Cmd_2.Name = "_Btn_Cmd_2";
            this._Btn_Cmd_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Cmd_2.Size = new System.Drawing.Size(80, 25);
            this._Btn_Cmd_2.TabIndex = 3;
            this._Btn_Cmd_2.Text = "Email";
            this.ToolTip1.SetToolTip(this._Btn_Cmd_2, "Email this report to selected recipients with an Email To address ");
            this._Btn_Cmd_2.UseVisualStyleBackColor = true;
            this._Btn_Cmd_2.Click += new System.EventHandler(this.Btn_Cmd_Click);
            // 
            // _Btn_Cmd_4
            // 
            this._Btn_Cmd_4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._Btn_Cmd_4.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Cmd_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Cmd_4.Enabled = false;
            this._Btn_Cmd_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Cmd_4.Location = new System.Drawing.Point(259, 2);
            this._Btn_Cmd_4.Name = "_Btn_Cmd_4";
            this._Btn_Cmd_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Cmd_4.Size = new System.Drawing.Size(208, 25);
            this._Btn_Cmd_4.TabIndex = 1;
            this._Btn_Cmd_4.Text = "Email and Print Non-Email Only";
            this.ToolTip1.SetToolTip(this._Btn_Cmd_4, "Email this report to selected recipients with an Email To address and print those without");
            this._Btn_Cmd_4.UseVisualStyleBackColor = true;
            this._Btn_Cmd_4.Click += new System.EventHandler(this.Btn_Cmd_Click);
            // 
            // _Btn_Cmd_5
            // 
            this._Btn_Cmd_5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._Btn_Cmd_5.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Cmd_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Cmd_5.Enabled = false;
            this._Btn_Cmd_5.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Cmd_5.Location = new System.Drawing.Point(176, 2);
            this._Btn_Cmd_5.Name = "_Btn_Cmd_5";
            this._Btn_Cmd_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Cmd_5.Size = new System.Drawing.Size(80, 25);
            this._Btn_Cmd_5.TabIndex = 0;
            this._Btn_Cmd_5.Text = "Print";
            this.ToolTip1.SetToolTip(this._Btn_Cmd_5, "Send report to the selected printer");
            this._Btn_Cmd_5.UseVisualStyleBackColor = true;
            this._Btn_Cmd_5.Click += new System.EventHandler(this.Btn_Cmd_Click);
            // 
            // _Btn_Cmd_3
            // 
            this._Btn_Cmd_3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this._Btn_Cmd_3.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Cmd_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Cmd_3.Enabled = false;
            this._Btn_Cmd_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Cmd_3.Location = new System.Drawing.Point(471, 2);
            this._Btn_Cmd_3.Name = "_Btn_Cmd_3";
            this._Btn_Cmd_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Cmd_3.Size = new System.Drawing.Size(132, 25);
            this._Btn_Cmd_3.TabIndex = 2;
            this._Btn_Cmd_3.Text = "Email and Print All ";
            this.ToolTip1.SetToolTip(this._Btn_Cmd_3, "Email this report to selected recipients with an Email To address and print all selected");
            this._Btn_Cmd_3.UseVisualStyleBackColor = true;
            this._Btn_Cmd_3.Click += new System.EventHandler(this.Btn_Cmd_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._Btn_Cmd_4);
            this.panel1.Controls.Add(this._Btn_Cmd_5);
            this.panel1.Controls.Add(this._Btn_Cmd_3);
            this.panel1.Controls.Add(this._Btn_Cmd_2);
            this.panel1.Controls.Add(this._Btn_Cmd_1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 408);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(784, 40);
            this.panel1.TabIndex = 3;
            // 
            // chk_SaveAsAttachment
            // 
            this.chk_SaveAsAttachment.AutoSize = true;
            this.chk_SaveAsAttachment.DataChanged = false;
            this.chk_SaveAsAttachment.DataField = "";
            this.chk_SaveAsAttachment.HasChangeHistory = false;
            this.chk_SaveAsAttachment.HasSecurity = false;
            this.chk_SaveAsAttachment.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.chk_SaveAsAttachment.Location = new System.Drawing.Point(18, 16);
            this.chk_SaveAsAttachment.Name = "chk_SaveAsAttachment";
            this.chk_SaveAsAttachment.Size = new System.Drawing.Size(339, 19);
            this.chk_SaveAsAttachment.TabIndex = 0;
            this.chk_SaveAsAttachment.Tag = "";
            this.chk_SaveAsAttachment.Text = "Save sent document as an attachment to the invoice record";
            this.chk_SaveAsAttachment.UseVisualStyleBackColor = true;
            this.chk_SaveAsAttachment.Click += new System.EventHandler(this.chk_SaveAsAttachment_Click);
            // 
            // pnlRecipients
            // 
            this.pnlRecipients.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnlRecipients.Controls.Add(this.btnRefresh);
            this.pnlRecipients.Controls.Add(this.cmdDrillDown);
            this.pnlRecipients.Controls.Add(this.btnClearAll);
            this.pnlRecipients.Controls.Add(this.btnSelectAll);
            this.pnlRecipients.Controls.Add(this.btnPreview);
            this.pnlRecipients.Controls.Add(this.lstEmailRecipients);
            this.pnlRecipients.Location = new System.Drawing.Point(0, 31);
            this.pnlRecipients.Name = "pnlRecipients";
            this.pnlRecipients.Size = new System.Drawing.Size(784, 205);
            this.pnlRecipients.TabIndex = 0;
            // 
            // btnPreview
            // 
            this.btnPreview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnPreview.BackColor = System.Drawing.SystemColors.Control;
            this.btnPreview.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnPreview.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPreview.Location = new System.Drawing.Point(656, 10);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnPreview.Size = new System.Drawing.Size(114, 25);
            this.btnPreview.TabIndex = 5;
            this.btnPreview.Text = "Preview Report";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // lstEmailRecipients
            // 
            this.lstEmailRecipients.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lstEmailRecipients.CheckBoxes = true;
            this.lstEmailRecipients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.jobName,
            this.clientName,
            this.refNumber,
            this.orderNumber,
            this.amount,
            this.emailTo,
            this.emailCC,
            this.emailBCC,
            this.emailSubject,
            this.emailMessage,
            this.reportAttachmentName,
            this.additionalAttachments,
            this.printDate,
            this.sentDate,
            this.sentFrom,
            this.sentTo,
            this.refRecord,
            this.attachmentRecords,
            this.jobRecord,
            this.clientRecord,
            this.emailDefault,
            this.defaultSubject,
            this.defaultMessage,
            this.defaultFileName});
            this.lstEmailRecipients.FullRowSelect = true;
            this.lstEmailRecipients.GridLines = true;
            this.lstEmailRecipients.HideSelection = false;
            this.lstEmailRecipients.IsDoubleBuffered = false;
            this.lstEmailRecipients.Location = new System.Drawing.Point(14, 41);
            this.lstEmailRecipients.MultiSelect = false;
            this.lstEmailRecipients.Name = "lstEmailRecipients";
            this.lstEmailRecipients.ShowGroups = false;
            this.lstEmailRecipients.Size = new System.Drawing.Size(754, 157);
            this.lstEmailRecipients.TabIndex = 0;
            this.lstEmailRecipients.UseCompatibleStateImageBehavior = false;
            this.lstEmailRecipients.View = System.Windows.Forms.View.Details;
            this.lstEmailRecipients.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lstEmailRecipients_ColumnClick);
            this.lstEmailRecipients.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstEmailRecipients_ItemChecked);
            this.lstEmailRecipients.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstEmailRecipients_MouseUp);
            // 
            // jobName
            // 
            this.jobName.Text = "Job";
            this.jobName.Width = 100;
            // 
            // clientName
            // 
            this.clientName.Text = "Client";
            this.clientName.Width = 100;
            // 
            // refNumber
            // 
            this.refNumber.Text = "Invoice#";
            this.refNumber.Width = 100;
            // 
            // orderNumber
            // 
            this.orderNumber.Text = "Order#";
            this.orderNumber.Width = 0;
            // 
            // amount
            // 
            this.amount.Text = "Amount Due";
            this.amount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.amount.Width = 80;
            // 
            // emailTo
            // 
            this.emailTo.Text = "Email To";
            this.emailTo.Width = 175;
            // 
            // emailCC
            // 
            this.emailCC.Text = "Email CC";
            this.emailCC.Width = 150;
            // 
            // emailBCC
            // 
            this.emailBCC.Text = "Email BCC";
            this.emailBCC.Width = 150;
            // 
            // emailSubject
            // 
            this.emailSubject.Text = "Email Subject";
            this.emailSubject.Width = 125;
            // 
            // emailMessage
            // 
            this.emailMessage.Text = "Email Message";
            this.emailMessage.Width = 175;
            // 
            // reportAttachmentName
            // 
            this.reportAttachmentName.Text = "Report Attachment Name";
            this.reportAttachmentName.Width = 160;
            // 
            // additionalAttachments
            // 
            this.additionalAttachments.Text = "More Attachments";
            this.additionalAttachments.Width = 125;
            // 
            // printDate
            // 
            this.printDate.Text = "Last Printed Date";
            this.printDate.Width = 125;
            // 
            // sentDate
            // 
            this.sentDate.Text = "Last Emailed Date";
            this.sentDate.Width = 125;
            // 
            // sentFrom
            // 
            this.sentFrom.Text = "Sent From";
            this.sentFrom.Width = 100;
            // 
            // sentTo
            // 
            this.sentTo.Text = "Sent To";
            this.sentTo.Width = 100;
            // 
            // refRecord
            // 
            this.refRecord.Text = "0";
            this.refRecord.Width = 0;
            // 
            // attachmentRecords
            // 
            this.attachmentRecords.Text = "Attachment Records";
            this.attachmentRecords.Width = 0;
            // 
            // jobRecord
            // 
            this.jobRecord.Text = "Job";
            this.jobRecord.Width = 0;
            // 
            // clientRecord
            // 
            this.clientRecord.Text = "Client";
            this.clientRecord.Width = 0;
            // 
            // emailDefault
            // 
            this.emailDefault.Text = "Email Default";
            this.emailDefault.Width = 0;
            // 
            // defaultSubject
            // 
            this.defaultSubject.Text = "defaultSubject";
            this.defaultSubject.Width = 0;
            // 
            // defaultMessage
            // 
            this.defaultMessage.Text = "Deafult Message";
            this.defaultMessage.Width = 0;
            // 
            // defaultFileName
            // 
            this.defaultFileName.Text = "Default File Name";
            this.defaultFileName.Width = 0;
            // 
            // pnl_EmailOptions
            // 
            this.pnl_EmailOptions.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnl_EmailOptions.Controls.Add(this.panel2);
            this.pnl_EmailOptions.Controls.Add(this.pnlOptions);
            this.pnl_EmailOptions.Location = new System.Drawing.Point(0, 287);
            this.pnl_EmailOptions.Name = "pnl_EmailOptions";
            this.pnl_EmailOptions.Size = new System.Drawing.Size(784, 120);
            this.pnl_EmailOptions.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.panel2.Controls.Add(this.txtEmailAddress);
            this.panel2.Controls.Add(this.cmd_ChangeEmail);
            this.panel2.Controls.Add(this.label9);
            this.panel2.Location = new System.Drawing.Point(335, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(448, 53);
            this.panel2.TabIndex = 0;
            // 
            // txtEmailAddress
            // 
            this.txtEmailAddress.AcceptsReturn = true;
            this.txtEmailAddress.BackColor = System.Drawing.SystemColors.Window;
            this.txtEmailAddress.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.txtEmailAddress.DataChanged = false;
            this.txtEmailAddress.DataField = "";
            this.txtEmailAddress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtEmailAddress.HasChangeHistory = false;
            this.txtEmailAddress.HasSecurity = false;
            this.txtEmailAddress.HideCaret = false;
            this.txtEmailAddress.IsGridTextBox = false;
            this.txtEmailAddress.KillF7Default = false;
            this.txtEmailAddress.Location = new System.Drawing.Point(101, 3);
            this.txtEmailAddress.MaxLength = 0;
            this.txtEmailAddress.Name = "txtEmailAddress";
            this.txtEmailAddress.ReadOnly = true;
            this.txtEmailAddress.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtEmailAddress.SelectTextOnEnter = true;
            this.txtEmailAddress.Size = new System.Drawing.Size(230, 23);
            this.txtEmailAddress.SuppressMessages = false;
            this.txtEmailAddress.SuppressSelectOnFocus = false;
            this.txtEmailAddress.TabIndex = 1;
            this.txtEmailAddress.UnderlineColor = System.Drawing.Color.Red;
            // 
            // label9
            // 
            this.label9.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label9.Location = new System.Drawing.Point(15, 6);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(82, 15);
            this.label9.TabIndex = 0;
            this.label9.Text = "Email from";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.lblEmailOptions);
            this.pnlOptions.Controls.Add(this.Label3);
            this.pnlOptions.Controls.Add(this._optPriority_3);
            this.pnlOptions.Controls.Add(this.chk_Receipt);
            this.pnlOptions.Controls.Add(this._optPriority_2);
            this.pnlOptions.Controls.Add(this.chk_SendCopy);
            this.pnlOptions.Controls.Add(this._optPriority_1);
            this.pnlOptions.Location = new System.Drawing.Point(0, 0);
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Size = new System.Drawing.Size(329, 120);
            this.pnlOptions.TabIndex = 1;
            // 
            // lblEmailOptions
            // 
            this.lblEmailOptions.AutoSize = true;
            this.lblEmailOptions.Location = new System.Drawing.Point(15, 6);
            this.lblEmailOptions.Name = "lblEmailOptions";
            this.lblEmailOptions.Size = new System.Drawing.Size(84, 15);
            this.lblEmailOptions.TabIndex = 191;
            this.lblEmailOptions.Text = "Email Options:";
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.BackColor = System.Drawing.SystemColors.Control;
            this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label3.Location = new System.Drawing.Point(43, 84);
            this.Label3.Name = "Label3";
            this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label3.Size = new System.Drawing.Size(71, 15);
            this.Label3.TabIndex = 2;
            this.Label3.Text = "Importance:";
            // 
            // _optPriority_3
            // 
            this._optPriority_3.AutoSize = true;
            this._optPriority_3.BackColor = System.Drawing.SystemColors.Control;
            this._optPriority_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._optPriority_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._optPriority_3.Location = new System.Drawing.Point(124, 82);
            this._optPriority_3.Name = "_optPriority_3";
            this._optPriority_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._optPriority_3.Size = new System.Drawing.Size(47, 19);
            this._optPriority_3.TabIndex = 3;
            this._optPriority_3.TabStop = true;
            this._optPriority_3.Text = "Low";
            this._optPriority_3.UseVisualStyleBackColor = false;
            // 
            // chk_Receipt
            // 
            this.chk_Receipt.AutoSize = true;
            this.chk_Receipt.BackColor = System.Drawing.SystemColors.Control;
            this.chk_Receipt.Cursor = System.Windows.Forms.Cursors.Default;
            this.chk_Receipt.DataChanged = false;
            this.chk_Receipt.DataField = "";
            this.chk_Receipt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chk_Receipt.HasChangeHistory = false;
            this.chk_Receipt.HasSecurity = false;
            this.chk_Receipt.Location = new System.Drawing.Point(46, 58);
            this.chk_Receipt.Name = "chk_Receipt";
            this.chk_Receipt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chk_Receipt.Size = new System.Drawing.Size(231, 19);
            this.chk_Receipt.TabIndex = 1;
            this.chk_Receipt.Tag = "";
            this.chk_Receipt.Text = "Request a read receipt for this message";
            this.chk_Receipt.UseVisualStyleBackColor = false;
            // 
            // _optPriority_2
            // 
            this._optPriority_2.AutoSize = true;
            this._optPriority_2.BackColor = System.Drawing.SystemColors.Control;
            this._optPriority_2.Checked = true;
            this._optPriority_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._optPriority_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._optPriority_2.Location = new System.Drawing.Point(182, 82);
            this._optPriority_2.Name = "_optPriority_2";
            this._optPriority_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._optPriority_2.Size = new System.Drawing.Size(65, 19);
            this._optPriority_2.TabIndex = 4;
            this._optPriority_2.TabStop = true;
            this._optPriority_2.Text = "Normal";
            this._optPriority_2.UseVisualStyleBackColor = false;
            // 
            // chk_SendCopy
            // 
            this.chk_SendCopy.AutoSize = true;
            this.chk_SendCopy.BackColor = System.Drawing.SystemColors.Control;
            this.chk_SendCopy.Cursor = System.Windows.Forms.Cursors.Default;
            this.chk_SendCopy.DataChanged = false;
            this.chk_SendCopy.DataField = "";
            this.chk_SendCopy.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chk_SendCopy.HasChangeHistory = false;
            this.chk_SendCopy.HasSecurity = false;
            this.chk_SendCopy.Location = new System.Drawing.Point(46, 34);
            this.chk_SendCopy.Name = "chk_SendCopy";
            this.chk_SendCopy.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chk_SendCopy.Size = new System.Drawing.Size(231, 19);
            this.chk_SendCopy.TabIndex = 0;
            this.chk_SendCopy.Tag = "";
            this.chk_SendCopy.Text = "Send a BCC to the 'Email from' address";
            this.chk_SendCopy.UseVisualStyleBackColor = false;
            // 
            // _optPriority_1
            // 
            this._optPriority_1.AutoSize = true;
            this._optPriority_1.BackColor = System.Drawing.SystemColors.Control;
            this._optPriority_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._optPriority_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._optPriority_1.Location = new System.Drawing.Point(257, 82);
            this._optPriority_1.Name = "_optPriority_1";
            this._optPriority_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._optPriority_1.Size = new System.Drawing.Size(51, 19);
            this._optPriority_1.TabIndex = 5;
            this._optPriority_1.TabStop = true;
            this._optPriority_1.Text = "High";
            this._optPriority_1.UseVisualStyleBackColor = false;
            // 
            // pnlSaveAsAttachment
            // 
            this.pnlSaveAsAttachment.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnlSaveAsAttachment.Controls.Add(this.label8);
            this.pnlSaveAsAttachment.Controls.Add(this.PrinterList);
            this.pnlSaveAsAttachment.Controls.Add(this.chk_SaveAsAttachment);
            this.pnlSaveAsAttachment.Location = new System.Drawing.Point(0, 238);
            this.pnlSaveAsAttachment.Name = "pnlSaveAsAttachment";
            this.pnlSaveAsAttachment.Size = new System.Drawing.Size(783, 48);
            this.pnlSaveAsAttachment.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.label8.BackColor = System.Drawing.SystemColors.Control;
            this.label8.Cursor = System.Windows.Forms.Cursors.Default;
            this.label8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label8.Location = new System.Drawing.Point(371, 17);
            this.label8.Name = "label8";
            this.label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label8.Size = new System.Drawing.Size(60, 15);
            this.label8.TabIndex = 1;
            this.label8.Text = "Printer";
            this.label8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PrinterList
            // 
            this.PrinterList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.PrinterList.BackColor = System.Drawing.SystemColors.Window;
            this.PrinterList.DataChanged = true;
            this.PrinterList.DataField = "";
            this.PrinterList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PrinterList.DropDownStyleIsDropDown = false;
            this.PrinterList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.PrinterList.FormattingEnabled = true;
            this.PrinterList.HasChangeHistory = false;
            this.PrinterList.HasSecurity = false;
            this.PrinterList.IsExport = false;
            this.PrinterList.Location = new System.Drawing.Point(437, 13);
            this.PrinterList.MaximumSize = new System.Drawing.Size(400, 0);
            this.PrinterList.MinimumSize = new System.Drawing.Size(220, 0);
            this.PrinterList.Name = "PrinterList";
            this.PrinterList.Size = new System.Drawing.Size(332, 23);
            this.PrinterList.TabIndex = 2;
            this.PrinterList.Tag = "";
            this.PrinterList.SelectedIndexChanged += new System.EventHandler(this.PrinterList_SelectedIndexChanged);
            // 
            // MainMenu1
            // 
            this.MainMenu1.AutoSize = false;
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Dock = System.Windows.Forms.DockStyle.None;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Options,
            this.Mnu_Help});
            this.MainMenu1.Location = new System.Drawing.Point(3, 1);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(194, 27);
            this.MainMenu1.TabIndex = 66;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 23);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(92, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Options
            // 
            this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_EditSelectedLine});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 23);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_EditSelectedLine
            // 
            this.Mnu_EditSelectedLine.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_EditRecipients,
            this.Mnu_EditDetail,
            this.Mnu_EditAttachments});
            this.Mnu_EditSelectedLine.Name = "Mnu_EditSelectedLine";
            this.Mnu_EditSelectedLine.Size = new System.Drawing.Size(169, 22);
            this.Mnu_EditSelectedLine.Text = "&Edit Selected Line ";
            // 
            // Mnu_EditRecipients
            // 
            this.Mnu_EditRecipients.Name = "Mnu_EditRecipients";
            this.Mnu_EditRecipients.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1;
            this.Mnu_EditRecipients.Size = new System.Drawing.Size(211, 22);
            this.Mnu_EditRecipients.Text = "Edit &Recipients";
            this.Mnu_EditRecipients.Click += new System.EventHandler(this.Mnu_EditRecipients_Click);
            // 
            // Mnu_EditDetail
            // 
            this.Mnu_EditDetail.Name = "Mnu_EditDetail";
            this.Mnu_EditDetail.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2;
            this.Mnu_EditDetail.Size = new System.Drawing.Size(211, 22);
            this.Mnu_EditDetail.Text = "Edit &Detail";
            this.Mnu_EditDetail.Click += new System.EventHandler(this.Mnu_EditDetail_Click);
            // 
            // Mnu_EditAttachments
            // 
            this.Mnu_EditAttachments.Name = "Mnu_EditAttachments";
            this.Mnu_EditAttachments.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F3;
            this.Mnu_EditAttachments.Size = new System.Drawing.Size(211, 22);
            this.Mnu_EditAttachments.Text = "Edit &Attachments";
            this.Mnu_EditAttachments.Click += new System.EventHandler(this.Mnu_EditAttachments_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 23);
            this.Mnu_Help.Text = "&Help";
            // 
            // Mnu_Context
            // 
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
            // 
            // EmailClientDocumentBulk
            // 
            this.AcceptButton = this._Btn_Cmd_2;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(784, 448);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this.pnlSaveAsAttachment);
            this.Controls.Add(this.pnl_EmailOptions);
            this.Controls.Add(this.pnlRecipients);
            this.Controls.Add(this.panel1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.HelpContextID = 6630;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(3, 22);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(788, 440);
            this.Name = "EmailClientDocumentBulk";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "ND";
            this.Text = "Receivable Invoice/Credit Distribution";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.EmailClientDocumentBulk_FormClosed);
            this.Load += new System.EventHandler(this.InvoiceEmailSettings_Load);
            this.Shown += new System.EventHandler(this.InvoiceEmailSettings_Shown);
            this.panel1.ResumeLayout(false);
            this.pnlRecipients.ResumeLayout(false);
            this.pnl_EmailOptions.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pnlOptions.ResumeLayout(false);
            this.pnlOptions.PerformLayout();
            this.pnlSaveAsAttachment.ResumeLayout(false);
            this.pnlSaveAsAttachment.PerformLayout();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Maps the designer buttons into the 1-based Btn_Cmd array used by Btn_Cmd_Click and the
        /// enable loops.
        /// </summary>
        private void InitializeBtn_Cmd()
        {
            this.Btn_Cmd[1] = _Btn_Cmd_1;
            this.Btn_Cmd[2] = _Btn_Cmd_2;
            this.Btn_Cmd[3] = _Btn_Cmd_3;
            this.Btn_Cmd[4] = _Btn_Cmd_4;
            this.Btn_Cmd[5] = _Btn_Cmd_5;
        }

        /// <summary>
        /// Maps the radio buttons so that index 1 is High, 2 Normal and 3 Low, the order
        /// EmailDocuments turns into the priority value.
        /// </summary>
        private void InitializeoptPriority()
        {
            this.optPriority[3] = _optPriority_3;
            this.optPriority[2] = _optPriority_2;
            this.optPriority[1] = _optPriority_1;
        }
    }
}
