/*
 * Shows a lookup window over the table named by GlobalConstants.WndTbl. The user narrows the rows
 * with an outline of classes or statuses, a typed prefix, a cost code view list and an optional
 * inactive filter, and the chosen value or values go back through GlobalConstants.DlgTxt. Load
 * builds originalQuery from the saved or default field list and appends the security filters,
 * table filters, limit variants and related-description joins. Shown runs the first query through
 * Mak_Rcd_Set, which adds the sort order and the inactive filter before DisplayFullRecordSet binds
 * the rows to the grid. The outline, the column and view handlers and the refresh all rebuild from
 * originalQuery, currentQuery and the queryWith*Limits fields. On close, the window bounds, sort,
 * outline path and column layout are written back in the format that GetUserSettings reads.
 */
#pragma warning disable 0219
#pragma warning disable 0414

using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.HelpViewer;
using GateKeeper = ZalriRix.MasterBuilder.AppInit.GateKeeper;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.NameAddress;
using GlobalConstants = ZalriRix.MasterBuilder.GlobalConstants;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    /// <summary>
    /// A single form instance holds all of its query state in fields, so the order of calls
    /// matters. Load has to finish before Shown, and Shown runs the first query only when the grid
    /// has no columns yet.
    /// </summary>
    internal class Lookup
        : VbxForm
    {

        /// <summary>
        /// InitializeComponent has to run first, because InitializeLookUp configures the toolbar,
        /// the split container and the grid that it creates.
        /// </summary>
        public Lookup(): base()
        {
            InitializeComponent();
            this.InitializeLookUp();
        }
        /// <summary>
        /// When true, a nonzero GlobalConstants.WndVal neither marks the load as preselecting nor
        /// positions the grid on a starting row.
        /// </summary>
        public bool isDataControlNextRecord = false;

        /// <summary>
        /// The table.field of the control that opened the lookup. Its first six characters are
        /// compared with WndTbl to decide whether the returned column belongs to this table or is
        /// reached through a related field. Several calls take Substring(0, 6) and Substring(7) on
        /// it, so a non-empty value is expected to be at least seven characters long.
        /// </summary>
        public string callingDataField = string.Empty;

        /// <summary>
        /// Grid column names holding the job and phase. When isJobAndPhaseBasedLookup is set and
        /// both columns exist, the row matching jobValue and phaseValue is preselected and the
        /// returned text is "job&lt;tab&gt;phase".
        /// </summary>
        public string jobFieldName = string.Empty;
        public string phaseFieldName = string.Empty;
        /// <summary>
        /// Stays true for the whole of Lookup_Load. While it is set, the combobox handler returns
        /// early, and DoAfterSelect only stores the outline criteria for Shown instead of querying.
        /// </summary>
        public bool isFormLoading = false;
        public bool isJobAndPhaseBasedLookup = false;
        /// <summary>
        /// Compared as text against grid cell values, so the ToString form of the decimal has to
        /// match the cell text exactly.
        /// </summary>
        public decimal jobValue = 0;
        public decimal phaseValue = 0;

        /// <summary>
        /// These hold comma-separated cost code record numbers that CreateQueryWithLimits wraps as
        /// "cstcde.recnum in (...)". limitsJob is filled in lazily the first time the Job view is
        /// chosen.
        /// </summary>
        public string limitsPhase = string.Empty;
        public string limitsJob = string.Empty;
        public string limitsSubcontract = string.Empty;
        public string limitsPO = string.Empty;
        /// <summary>
        /// A date range on payrec.chkdte set only for payrec in Load. It is appended as an ordinary
        /// condition, never as a cstcde list, and a non-empty value also stops
        /// CreateQueryWithLimits from adding any cstcde clause.
        /// </summary>
        private string limitsYear = string.Empty;

        /// <summary>
        /// The table description, kept so the title can be recomputed for the current width on
        /// Shown and Resize.
        /// </summary>
        string formBasicCaption = string.Empty;

        /// <summary>
        /// WndQry holds the table-specific where criteria built in Load. It is still empty when
        /// GetLookupQuery runs, so Load appends it afterwards through ModifyQuery.
        /// </summary>
        string WndQry = string.Empty;
        /// <summary>
        /// When non-empty, Mak_Rcd_Set filters the rows already in memory through DisplaySubSet and
        /// does not run the query again.
        /// </summary>
        string WndSch = string.Empty;

        /// <summary>
        /// The DataTable last loaded by DisplayFullRecordSet. DisplaySubSet sets its
        /// DefaultView.RowFilter, so type-ahead filtering never goes back to the database.
        /// </summary>
        DataTable data;

        /// <summary>
        /// Recreated on every load. Find on it locates the initial row by column name and value.
        /// </summary>
        private BindingSource bSource;
        /// <summary>
        /// It is an index into both the query field list and the grid columns. It comes from the
        /// saved settings and is updated when a header is clicked.
        /// </summary>
        private int sortingColumn = 0; // don't assume that all tables will have the record number as the index or first field
        /// <summary>
        /// "&gt;" sorts ascending and "&lt;" sorts descending. An empty value is treated as
        /// ascending by both sort setters.
        /// </summary>
        private string sortDirection = string.Empty;

        /// <summary>
        /// Set to "parts" or "assemblies" by GetOutLineContent for tkfprt and assemb. A non-empty
        /// value switches the outline to the expandable class tree that loads its children on
        /// demand.
        /// </summary>
        private string isPartsOrAssemblies = string.Empty;
        /// <summary>
        /// True while the window opens on a preset search or record. It suppresses restoring the
        /// saved outline selection and the query in AfterSelect, and the end of Lookup_Shown clears
        /// it.
        /// </summary>
        private bool loadWithQueryOrRecord = false;
        /// <summary>
        /// In pick-list mode, Return, double-click and drag toggle rows in pickList instead of
        /// closing with one value.
        /// </summary>
        private bool isPickListMode = false;
        /// <summary>
        /// The index of the grid column whose value is passed back. GetDataColumnIndex recomputes
        /// it after each load by matching column Tags with dataColumnField.
        /// </summary>
        private int dataColumnIndex = 0;
        /// <summary>
        /// These are set on every CellMouseDown. A row of -1 means the press was on a column
        /// header, which the double-click, reorder and drag-selection logic all test for.
        /// </summary>
        private int mouseDownRow = 0;
        private int mouseDownColumn = 0;
        /// <summary>
        /// Set when the window opened with GlobalConstants.WndSql. If that search returns no rows
        /// and the outline is shown, Shown runs the query again without its where clause.
        /// </summary>
        private bool isF4Search = false;
        /// <summary>
        /// While true, OutLine1_AfterSelect ignores selection changes. SetOutlineToDefault uses it
        /// so the intermediate nodes of a saved path do not each trigger a query.
        /// </summary>
        private bool killSelect = false;
        /// <summary>
        /// These are filled in Load for users under job-level or GL source security and appended to
        /// the query before the related-field joins are added.
        /// </summary>
        private string jobUserAccessQuery = string.Empty;
        private string jobRelatedFieldToFilter = string.Empty;
        private string glSourceSecurityQuery = string.Empty;
        
        /// <summary>
        /// These are copies of originalQuery narrowed by the year, phase, job, subcontract or PO
        /// limits. DoAfterSelect, UpdateView and Shown pick one of them according to the selected
        /// cost code view.
        /// </summary>
        private string queryWithYearLimits = string.Empty;
        private string queryWithPhaseLimits = string.Empty;
        private string queryWithJobLimits = string.Empty;
        private string queryWithSubcontractLimits = string.Empty;
        private string queryWithPOLimits = string.Empty;
        /// <summary>
        /// Mak_Rcd_Set records here the last query run under the Job view (when there is no year
        /// limit) and under the Job and Phase view.
        /// </summary>
        private string lastQueryWithPhaseLimits = string.Empty;
        private string lastQueryWithJobLimits = string.Empty;

        private string partialSearchCriteria = string.Empty;
        /// <summary>
        /// The base query: fields, the security and table filters, and the related-description
        /// joins, with no outline, view or inactive narrowing and no order by. Every view and
        /// outline change starts again from it.
        /// </summary>
        private string originalQuery = string.Empty;
        /// <summary>
        /// The last query handed to the grid after the order clause was added but before the
        /// inactive filter, so refreshing and toggling the inactive column can reuse it.
        /// </summary>
        private string currentQuery = string.Empty;
        /// <summary>
        /// The outline node last selected. GetOutlineCriteria reads its number from its text, and
        /// the combobox handler reselects it to reapply the outline filter.
        /// </summary>
        private TreeNode prevNode = null;
        /// <summary>
        /// The saved column list in the form "table.field-&gt;width|table.field-&lt;width".
        /// GetLookupQuery takes the field names from it and InitGrid takes the widths.
        /// </summary>
        private string userFieldList = string.Empty;
        /// <summary>
        /// Outline criteria computed while the form is loading. Lookup_Shown adds them to the first
        /// query.
        /// </summary>
        private string outlineCriteria = string.Empty;
        /// <summary>
        /// The picked values kept as ",v1,v2,". The leading and trailing commas let a check for
        /// ",v," match whole values only, so picking 12 does not match 112.
        /// </summary>
        private string pickList = string.Empty;
        /// <summary>
        /// The table.field whose value is returned. GetDataColumnField derives it from
        /// callingDataField.
        /// </summary>
        private string dataColumnField = string.Empty;
        /// <summary>
        /// These name the column, without its table, and the value that DisplayFullRecordSet uses
        /// to position the grid on a starting row.
        /// </summary>
        private string lookupFieldName = string.Empty;
        private string lookupFieldValue = string.Empty;

        /// <summary>
        /// One entry for each description column added by AddRelatedFieldDescriptionsToQuery. Each
        /// records the column's position, its source field and the related table.field that becomes
        /// the column Tag.
        /// </summary>
        private List<InsertedColumnTag> insertedColumnTags = new List<InsertedColumnTag>();

        /// <summary>
        /// The key of an existing settings record, returned while the settings are read.
        /// Sav_Wnd_Dft deletes that record before writing the current one.
        /// </summary>
        private string shortUserNameWindowDefaults = string.Empty;
        /// <summary>
        /// Becomes false once a cost code view other than All is chosen. PopulateGridWithNewColumns
        /// then rebuilds that view's limit query instead of using originalQuery.
        /// </summary>
        private bool ShowAll = true;
        /// <summary>
        /// These are set from MiddleMan.TableHasInactiveColumn. inactiveFieldType "N" filters the
        /// column with "= 0" and "Y" filters it with "!= 'Y'", and inactiveColumnIndex is -1 when
        /// the grid has no such column.
        /// </summary>
        private bool tableHasInactiveColumn = false;
        private int inactiveColumnIndex = 0;
        /// <summary>
        /// The query run while the inactive column is shown, with WndTbl.inactv prepended to the
        /// field list.
        /// </summary>
        private string currentQueryWithInactive = string.Empty;
        private string inactiveColumnField = string.Empty;
        private string inactiveFieldType = string.Empty;
        /// <summary>
        /// The one-letter join alias given to the actrec join. It is used to hide inactive jobs in
        /// the schedl.recnum job-and-phase lookup.
        /// </summary>
        private string jobTableAlias = string.Empty;
        /// <summary>
        /// The sort column as a 13-character table.field, so the sort survives changes to the
        /// column order or to the field list. Shorter description fields never qualify.
        /// </summary>
        private string sortingColumnTableDotField = string.Empty;
        /// <summary>
        /// Required columns get a '*' prefix on their header and cannot be hidden from the context
        /// menu.
        /// </summary>
        private List<string> requiredColumns = new List<string>();

        /// <summary>
        /// Set by a press on a header and by a change of column display index. CellMouseUp rebuilds
        /// the query only when both are set.
        /// </summary>
        private bool checkForColumnReorder = false;
        private bool columnReordered = false;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public VbxPictureBox pic_bar;
        public System.Windows.Forms.TreeView OutLine1;
        public System.Windows.Forms.ImageList imgArrows;
        private System.Windows.Forms.SplitContainer splitContainer1;
        public MBToolBar mbToolBar1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Refresh;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Pick;
        public System.Windows.Forms.ToolStripSeparator Mnu_OptionsSeparator;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PickAll;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ContextMenuStrip menuPoP;
        private System.Windows.Forms.ToolStripMenuItem hideColumnToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showAllCloumnsToolStripMenuItem;
        public System.Windows.Forms.ImageList imgLeaves;
        private System.Windows.Forms.ToolStripMenuItem selectColumnsToolStripMenuItem;
        private System.Windows.Forms.Label lblClassTitle;
        public VbxTextBox Text1;
        private System.Windows.Forms.ToolStripMenuItem Mnu_QuickAdd;
        private VbxPanel pnlCostCodeViews;
        private System.Windows.Forms.Label label1;
        private VbxComboBox cmbCostCodeViews;
        private System.Windows.Forms.ToolStripSeparator separatorInactive;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ShowInactive;
        private System.Windows.Forms.ToolStripMenuItem Mnu_EditInactive;

        /// <summary>
        /// Returns tab-separated outline data in one of two shapes: fixed status lists through
        /// BuildOutline, or rows read from a class table through GetClassList. Tables not listed
        /// leave both strings empty, and GetClassList then collapses the outline panel. As a side
        /// effect it sets isPartsOrAssemblies for tkfprt and assemb.
        /// </summary>
        private string GetOutLineContent(string tableName)
        {
            string parentFieldNames = string.Empty;
            string sqlText = string.Empty;
            string parentFields = string.Empty;
            string theLists = string.Empty;

            // Each case that names a class table leaves theLists empty so that GetClassList runs.
            // A case that only sets theLists is built in memory.
            switch (tableName.ToLower())
            {
                // Only the root classes (indent 0) are read here. Their children are loaded when a
                // node is expanded, and parentFieldNames stays empty because
                // DisplayPartAssemblyTree adds its own "0 - All Classes" root.
                case "tkfprt":
                    parentFields = "prtcls.recnum,prtcls.clsnme,prtcls.parcls,prtcls.haskid";
                    sqlText = "select " + parentFields + " from prtcls where prtcls.indent = 0 order By prtcls.recnum";
                    isPartsOrAssemblies = "parts";
                    break;
                case "assemb":
                    parentFields = "asmcls.recnum,asmcls.clsnme,asmcls.parcls,asmcls.haskid";
                    sqlText = "select " + parentFields + " from asmcls where asmcls.indent = 0 order By asmcls.recnum";
                    isPartsOrAssemblies = "assemblies";
                    break;
                case "cstcde":
                    parentFields = "cstdiv.recnum,cstdiv.divnme";
                    sqlText = "select " + parentFields + " from cstdiv where cstdiv.recnum > 0 order By cstdiv.recnum";
                    // The leading tab gives the title an empty number. DisplayClassList reads this
                    // first pair as the root node, keyed "0", ahead of the numbered rows.
                    parentFieldNames = "\tAll Divisions\t";
                    break;
                case "reccln":
                    parentFields = "clntyp.recnum,clntyp.typnme";
                    sqlText = "select " + parentFields + " from clntyp where clntyp.recnum > 0 order By clntyp.recnum";
                    parentFieldNames = "\tAll Clients\t";
                    break;
                case "eqptyp":
                    parentFields = "eqptyp.recnum,eqptyp.typnme";
                    sqlText = "select " + parentFields + " from eqptyp where eqptyp.recnum > 0 order By eqptyp.recnum";
                    parentFieldNames = "\tAll Equipment\t";
                    break;
                case "actpay":
                    parentFields = "vndtyp.recnum,vndtyp.typnme";
                    sqlText = "select " + parentFields + " from vndtyp where vndtyp.recnum > 0 order By vndtyp.recnum";
                    parentFieldNames = "\tAll Vendors\t";
                    break;
                case "actrec":
                    parentFields = "jobsts.recnum,jobsts.stsnme";
                    sqlText = "select " + parentFields + " from jobsts where jobsts.recnum > 0 order By jobsts.recnum";
                    parentFieldNames = "\tAll Statuses\t";
                    break;
                case "subcon":
                    // Status lists are numbered by their position after the leading "All" entry.
                    // Here Bid is 1, Refused is 2 and so on, and GetOutlineCriteria turns the
                    // selected number into "status = n", so the order of the text must follow the
                    // stored status codes.
                    theLists = "All Statuses,Bid,Refused,Contract,Current,Complete,Closed";
                    break;
                case "acpinv":
                case "acrinv":
                    theLists = "All Statuses,Open,Review,Dispute,Paid,Void";
                    break;
                case "untbll":
                case "aiafrm":
                case "lonfrm":
                    theLists = "All Statuses,Open,Submitted,Posted,Closed,Void";
                    break;
                case "prmchg":
                    theLists = "All Statuses,Approved,Open,Review,Disputed,Void,Rejected";
                    break;
                case "pchord":
                    theLists = "All Statuses,Open,Review,Dispute,Closed,Void,Master";
                    break;
                case "invalc":
                    theLists = "All Statuses,Open,Review,Hold Stock,Shipped,Void";
                    break;
                case "payrec":
                    theLists = "All Statuses,Open,Computed,Posted,Reverse,Void";
                    break;
                case "srvinv":
                    theLists = "All Statuses,Open,Review,Dispute,Paid,Void,Quote,Work Order,Completed,Route,Contract";
                    break;
                case "employ":
                    theLists = "All Statuses,Current,On Leave,Quit,Laid Off,Terminated,On Probation,Deceased,Retired";
                    break;
                case "lgract":
                    theLists =
                        "All Account Types,Cash Accounts,Current Assets,WIP Assets,Other Assets,Fixed Assets,Depreciation,Current Liabilities,Long Term Liabilities,Equity,Owner's Drawing,Operating Income,Other Income,Direct Expense,Equip/Shop Expense,Overhead Expense,Administrative Expense,After Tax Inc/Expense";
                    break;
                case "lgrtrn":
                    theLists = "All Statuses,Open,Cleared,Void";
                    break;
                case "eqpmnt":
                    theLists = "All Statuses,Available,Under Repair,Out of Service,Sold";
                    break;
            }

            // A fixed list takes priority. When theLists is empty and no class query was chosen
            // either, GetClassList gets an empty query and returns an empty string.
            if (!string.IsNullOrEmpty(theLists))
            {
                return BuildOutline(theLists);
            }
            else
            {
                return GetClassList(sqlText, ref parentFields, parentFieldNames);
            }
        }

        /// <summary>
        /// Builds the same tab layout as a class query from a comma list. For "All
        /// Statuses,Open,Void" it returns "&lt;tab&gt;All
        /// Statuses&lt;tab&gt;1&lt;tab&gt;Open&lt;tab&gt;2&lt;tab&gt;Void&lt;tab&gt;", so the first
        /// entry has no number and the rest are numbered from 1.
        /// </summary>
        private string BuildOutline(string statusList)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append(string.Empty);

            int nodeIndex = 1;
            // Str_Nxt_Str takes the next comma item and shortens statusList through the ref
            // argument. That is what lets the loop below end once the list is empty.
            sb.Append('\t' + MBString.Str_Nxt_Str(1, ref statusList, @",") + '\t');
            while (statusList.Length > 0)
            {
                sb.Append(nodeIndex.ToString() + '\t' + MBString.Str_Nxt_Str(1, ref statusList, @",") + '\t');
                nodeIndex = nodeIndex + 1;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds originalQuery and prepares the menus, the toolbar and the outline. It does not
        /// fill the grid; Lookup_Shown does that. The order of the steps matters because several
        /// helpers read fields set earlier here, such as callingDataField, WndQry, the limits and
        /// tableHasInactiveColumn.
        /// </summary>
        private void Lookup_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A single connection serves every read made during the load and is disposed when the
            // block ends.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string descriptionOfTable = string.Empty;

                // DlgTxt is cleared so that closing without a choice leaves the caller an empty
                // result, and so that Mnu_PickAll_Click appends to a clean string.
                GlobalConstants.DlgTxt = string.Empty;
                loadWithQueryOrRecord = false;
                isFormLoading = true;

                WndQry = string.Empty;
                // A PckLst of -1 from the caller starts pick-list mode. RptPck, checked below, can
                // override it.
                isPickListMode = GlobalConstants.PckLst == -1;
                // WndTbl is lowercased once here, because most later comparisons use lowercase
                // table names and FileList constants.
                GlobalConstants.WndTbl = GlobalConstants.WndTbl.ToLower();
                Text = GetTableDescription(GlobalConstants.WndTbl);
                // This also sets inactiveFieldType, which Mak_Rcd_Set and the inactive edit
                // handler use to choose between numeric and "Y" filtering.
                tableHasInactiveColumn = MiddleMan.TableHasInactiveColumn(GlobalConstants.WndTbl, out inactiveFieldType);
                formBasicCaption = Text;

                // Initially, any nonzero WndVal means the window opens on a record, which
                // suppresses the saved outline default. SetTopRowValue later decides the exact
                // field and value used.
                if (GlobalConstants.WndVal != 0m && isDataControlNextRecord == false)
                {
                    loadWithQueryOrRecord = true;
                }

                string initialOutlineSelection;
                // The settings must be read before InitOutline, because they supply the outline
                // path and splitter position, and SetFormProperties applies the saved window
                // bounds along the way.
                GetUserSettings(connection, out initialOutlineSelection, out userFieldList);
                InitOutline(initialOutlineSelection);

                string selectedFieldList;
                // WndQry is still empty here, so this query has no where clause. Everything after
                // it is appended through ModifyQuery, which starts the where clause on its first
                // use.
                string queryStatement = GetLookupQuery(out selectedFieldList, userFieldList);

                // This must follow the settings and precede the table switch, because
                // SetTopRowValue and the returned value both depend on callingDataField.
                dataColumnField = GetDataColumnField(callingDataField);

                // For actrec the rows are filtered by the user list stored on the job. For tables
                // linked to jobs, the field holding the job number is found here and turned into
                // an allowed-jobs list further down.
                if (GlobalConstants.UserSubjectToJobLevelSecurity)
                {
                    if (GlobalConstants.WndTbl == FileList.ACTREC)
                    {
                        // filter out any query result that does not contain the current user's name
                        jobUserAccessQuery = @"actrec.usrlst like '%|" + GlobalConstants.CurUsr.ToUpper() + "|%'";
                    }
                    else if (JobSecurity.TablesRelatedToJob.Contains(GlobalConstants.WndTbl.ToLower()))
                    {
                        // Used only when non-empty. CreateJobSecurityList later builds "(field = 0
                        // or field = n ...)" from the user's job list.
                        jobRelatedFieldToFilter = MiddleMan.GetFieldRelatedToJob(GlobalConstants.WndTbl.ToLower());
                    }
                }

                // GetGLWhereClause fills glSourceSecurityQuery through the ref argument, and the
                // clause is appended further down like the other filters.
                if (GLSourceSecurity.UserSubjectToGLSourceSecurity && GlobalConstants.WndTbl == FileList.LGRTRN)
                {
                    GLSourceSecurity.GetGLWhereClause(ref glSourceSecurityQuery);
                }

                // RptPck -1 forces pick-list mode and -2 forces single select, and both reset it
                // to 0 so that the override applies to this window only.
                if (GlobalConstants.RptPck == -1)
                {
                    isPickListMode = true;
                    GlobalConstants.RptPck = 0;
                }
                else if (GlobalConstants.RptPck == -2)
                {
                    isPickListMode = false;
                    GlobalConstants.RptPck = 0;
                }

                // In single-select mode the insert commands are removed. A "Switch to Multi-Select
                // Mode" button is added when the calling field's properties allow a pick list and
                // GlobalConstants.PreventPickList is not set.
                if (!isPickListMode)
                {
                    // Switched to single-select lookup there, so kill option to pick a bunch of items and setup
                    // if not in picklist mode then show PICKLIST option on the lookup window (check whether the calling datafield allows this)
                    Mnu_Pick.Available = false;
                    Mnu_OptionsSeparator.Available = false;
                    mbToolBar1.RemoveCommandButton("btnInsertItems", true);

                    mbToolBar1.RemoveCommandButton("btnInsertAll", false);

                    // An empty callingDataField skips the property lookup, so no switch button is
                    // offered.
                    if (callingDataField.Length > 0)
                    {
                        MiddleMan.FldPrp udtFieldProp = new MiddleMan.FldPrp();
                        MiddleMan.Dbs_Get_Prp_New(ref callingDataField, ref udtFieldProp);

                        if (udtFieldProp.PckLst == 1 && !GlobalConstants.PreventPickList)
                        {
                            ToolStripButton btnMultiSelect = new ToolStripButton();
                            btnMultiSelect.AutoSize = false;
                            btnMultiSelect.Font = GlobalConstants.FormFont;
                            btnMultiSelect.Name = "btnMultiSelect";
                            btnMultiSelect.Text = "Switch to Multi-Select Mode";
                            btnMultiSelect.ToolTipText = "Switch to multi-selection lookup window";
                            btnMultiSelect.DisplayStyle = ToolStripItemDisplayStyle.Text;
                            System.Drawing.Size preferSize = new System.Drawing.Size();
                            preferSize = btnMultiSelect.GetPreferredSize(preferSize);
                            // The button height is copied from the first data control item so that
                            // the new button lines up with the existing toolbar buttons.
                            btnMultiSelect.Size = new System.Drawing.Size(preferSize.Width, mbToolBar1.toolStrip_DataControl.Items[0].Height);
                            btnMultiSelect.Click += SwitchToMultiSelect_Click;
                            mbToolBar1.toolStrip_DataControl.Items.Add(new ToolStripSeparator());
                            mbToolBar1.toolStrip_DataControl.Items.Add(btnMultiSelect);
                            btnMultiSelect = null;
                        }
                    }
                }
                else
                {
                    dataGridView1.MultiSelect = true;
                }

                // The cost code view panel is placed just right of the data control strip. It
                // stays hidden until ConfigureCostCodeView decides to show it.
                pnlCostCodeViews.Left = this.mbToolBar1.toolStrip_DataControl.Width + 3;
                pnlCostCodeViews.Top = this.mbToolBar1.Top + 1;

                // Required columns are fetched only for six-character table names, which is the
                // form every table.field split in this class assumes.
                if (GlobalConstants.WndTbl.Length == 6)
                {
                    requiredColumns = MiddleMan.GetRequiredColumnsForLookup(GlobalConstants.WndTbl);
                }

                // A WndSql search takes the place of all table-specific handling below.
                // FormatStartsWithSearchCriteria clears WndSql and sets loadWithQueryOrRecord, so
                // the outline default is skipped.
                if (GlobalConstants.WndSql.Length > 0)
                {
                    queryStatement += FormatStartsWithSearchCriteria(GlobalConstants.WndSql);
                    isF4Search = true;
                }
                else
                {
                    // Each case sets WndQry and decides whether WndVal should position the grid.
                    // Cases that clear WndVal stop it from being used later.
                    switch (GlobalConstants.WndTbl.ToLower())
                    {
                        case "lgrsub": // Subledger Table
                            if (GlobalConstants.CtlAct != "")
                            {
                                // With a control account supplied, only its subledger rows are
                                // listed. Otherwise any row with a positive control account is
                                // shown.
                                WndQry = FileList.LGRSUB + ".ctract = " + GlobalConstants.CtlAct;
                                // limit the subledger to what ever was sent in
                                // this allows the lookup window to show the records for the selected 
                                // Control account without causing issues in the normal lookup 
                            }
                            else
                            {
                                WndQry = FileList.LGRSUB + ".ctract > 0";
                            }
                            GlobalConstants.WndVal = default(decimal); // force it to not get used later
                            break;
                        case "payrec": // Will add a clause to limit the payroll records to the current year
                            // The payroll year is read from the properties record. A year of 0 or
                            // one that does not parse leaves limitsYear empty and adds no Current
                            // Year view.
                            int queryYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, FileList.DBPRPS, Props.PRYEAR, string.Empty, string.Empty));
                            if (queryYear > 0)
                            {
                                string lastRowFields = string.Empty;
                                // Only one row is needed, through the TOP 1 argument, to learn
                                // whether posted or computed payroll exists dated before 1 January
                                // of the payroll year.
                                string sqlText = @"SELECT chkdte FROM " + FileList.PAYREC + 
                                    " WHERE (status = 2 OR status = 3) AND payrec.chkdte < #" + MBDate.CreateNewDateString(1, 1, queryYear, false) + @"# ORDER BY chkdte ASC";
                                RowData data = MiddleMan_Extensions.ReadData(connection, sqlText, true, out lastRowFields, " TOP 1 ", false);
                                List<string> fieldData = data.GetFieldData();
                                // When such earlier rows exist, the year limit keeps chkdte within
                                // the payroll year. For 2023 the condition is chkdte >=
                                // '2023-01-01' and chkdte < '2024-01-01'.
                                if (fieldData.Count > 0)
                                {
                                    limitsYear = "payrec.chkdte >= '" + queryYear.ToString() + "-01-01' and payrec.chkdte < '" + (queryYear + 1).ToString() + "-01-01'";
                                }
                            }
                            if (GlobalConstants.WndVal != 0m)
                            {
                                SetTopRowValue();
                            }
                            break;

                        case "tkfprt":
                            // A DlgOpt of 2 restricts parts to csttyp 2 and is reset to 0 so that
                            // it applies only to this opening.
                            if (GlobalConstants.DlgOpt == 2)
                            {
                                GlobalConstants.DlgOpt = 0;
                                WndQry = FileList.TKFPRT + ".csttyp = 2";
                            }
                            if (GlobalConstants.WndVal != 0m)
                            {
                                SetTopRowValue();
                            }
                            break;

                        case "srvcnt":
                            if (GlobalConstants.SrvCtlAct != "")
                            {
                                WndQry = FileList.SRVCNT + ".clnnum = " + GlobalConstants.SrvCtlAct;
                            }
                            else
                            {
                                WndQry = FileList.SRVCNT + ".clnnum > 0";
                            }
                            // The service contract lookup never positions on a starting row, so
                            // WndVal is dropped here.
                            GlobalConstants.WndVal = 0m;
                            break;

                        default:
                            // The generic case positions the grid only when there is a value, a
                            // calling field to interpret it, and the caller has not asked for
                            // next-record behaviour.
                            if (GlobalConstants.WndVal != 0m && callingDataField.Length > 0 && isDataControlNextRecord == false)
                            {
                                SetTopRowValue();
                            }
                            break;
                    }
                }

                // ModifyQuery returns only a fragment that starts with " where " or " and ",
                // decided by whether the query already holds " where ". The first filter appended
                // therefore opens the clause and every later one extends it.
                if (!string.IsNullOrEmpty(WndQry))
                {
                    queryStatement += ModifyQuery(queryStatement, WndQry);
                }

                if (!string.IsNullOrEmpty(jobUserAccessQuery))
                {
                    queryStatement += ModifyQuery(queryStatement, jobUserAccessQuery);
                }

                if (!string.IsNullOrEmpty(jobRelatedFieldToFilter))
                {
                    // CreateJobSecurityList wraps the allowed jobs in parentheses, so the or-list
                    // combines with the other filters as a single condition.
                    queryStatement += CreateJobSecurityList(queryStatement, jobRelatedFieldToFilter);
                }

                // Payroll security excludes the restricted employees. CreatePayrollRecordQuery
                // returns an empty string when none are restricted, so the append is harmless.
                if (GlobalConstants.UserSubjectToPayrollSecurity && GlobalConstants.WndTbl.ToLower() == FileList.PAYREC)
                {
                    // have to add the payroll security
                    queryStatement += CreatePayrollRecordQuery(queryStatement);
                }
	
                if (!string.IsNullOrEmpty(glSourceSecurityQuery))
                {
                    queryStatement += ModifyQuery(queryStatement, glSourceSecurityQuery);
                }

                // This has to come after every filter. It rebuilds the query as the field list
                // plus descriptions, then "from" WndTbl, then the joins, then the existing where
                // clause, so the joins land between the table and the filters.
                AddRelatedFieldDescriptionsToQuery(ref queryStatement);

                // ConfigureCostCodeView next decides whether the cost code view panel is shown.
                // CreateQueryWithLimits relies on that visibility, so it must be set before the
                // limit queries are built.
                originalQuery = queryStatement;

                ConfigureCostCodeView();

                // Each limit variant is built from the same filtered query. The phase, subcontract
                // and PO limits become a cstcde record list, while the year limit is appended as
                // an ordinary condition.
                if (!string.IsNullOrEmpty(limitsPhase) || !string.IsNullOrEmpty(limitsSubcontract) || !string.IsNullOrEmpty(limitsPO) || !string.IsNullOrEmpty(limitsYear))
                {
                    if (!string.IsNullOrEmpty(limitsPhase))
                    {
                        queryWithPhaseLimits = AddLimits(queryStatement, limitsPhase);
                    }
                    if (!string.IsNullOrEmpty(limitsPO))
                    {
                        queryWithPOLimits = AddLimits(queryStatement, limitsPO);
                    }
                    if (!string.IsNullOrEmpty(limitsSubcontract))
                    {
                        queryWithSubcontractLimits = AddLimits(queryStatement, limitsSubcontract);
                    }
                    if (!string.IsNullOrEmpty(limitsYear))
                    {
                        // The year variant is not passed through AddLimits, because its condition
                        // is a date range and not a cstcde record list.
                        queryWithYearLimits = queryStatement + ModifyQuery(queryStatement, limitsYear);
                    }
                }
                else
                {
                    queryWithPhaseLimits = string.Empty;
                    queryWithSubcontractLimits = string.Empty;
                    queryWithPOLimits = string.Empty;
                    queryWithYearLimits = string.Empty;
                }

                // This is set even for tables without an inactive column, because column Tags,
                // alignment and the saved settings are all compared against it.
                inactiveColumnField = GlobalConstants.WndTbl.ToLower() + @".inactv";
                if (tableHasInactiveColumn)
                {
                    // Only supervisors keep the Edit Inactive Setting command. Other users can
                    // still show the inactive records.
                    if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
                    {
                        Mnu_Options.DropDownItems.RemoveByKey("Mnu_EditInactive");
                    }
                }
                else
                {
                    // Without an inactive column, the separator and both inactive commands are
                    // removed from the Options menu by name.
                    Mnu_Options.DropDownItems.RemoveByKey("separatorInactive");
                    Mnu_Options.DropDownItems.RemoveByKey("Mnu_ShowInactive");
                    Mnu_Options.DropDownItems.RemoveByKey("Mnu_EditInactive");
                }

                // originalQuery is assigned again after the menus are configured, so it holds the
                // same query as before.
                originalQuery = queryStatement;

                // After this point, selecting an outline node or changing the cost code view runs
                // queries instead of only recording criteria.
                isFormLoading = false;
            }
        }

        /// <summary>
        /// Decides which column WndVal refers to. If the caller's field is from another table (or
        /// is an mscfld position), its related field names the column here; for example, a caller
        /// related to actrec.recnum positions on the recnum column.
        /// </summary>
        private void SetTopRowValue()
        {
            outlineCriteria = string.Empty;
            // When the related field cannot be found, no starting row is set and WndVal is left as
            // it was.
            if (IsSearchByRelatedField(callingDataField))
            {
                string lookupField = GetRelatedField(callingDataField);
                if (!string.IsNullOrEmpty(lookupField))
                {
                    SetInitialLookupValue(lookupField);
                }
            }
            else
            {
                SetInitialLookupValue(callingDataField);
            }
        }

        /// <summary>
        /// Splits the query into its select, where and order by parts, so the limit can go inside
        /// the where clause and ahead of the ordering. For "select a from t where x=1 order by a"
        /// the parts are "select a from t", " where x=1" and " order by a".
        /// </summary>
        private string AddLimits(string query, string limits)
        {
            string where = string.Empty;
            string select = string.Empty;
            string order = string.Empty;

            // The keyword search is case-insensitive and needs the surrounding spaces, so a
            // keyword at the very start or end of the text is not found.
            int whereIndex = query.ToLower().IndexOf(" where ");
            int orderIndex = query.ToLower().IndexOf(" order by ");

            // If there is no where clause, the order by part alone is split off, and with neither
            // the whole query is the select part.
            if (whereIndex > -1)
            {
                select = query.Substring(0, whereIndex);
                where = query.Substring(whereIndex);
                if (orderIndex > -1)
                {
                    where = query.Substring(whereIndex, orderIndex - whereIndex);
                    order = query.Substring(orderIndex);
                }
            }
            else if (orderIndex > -1)
            {
                select = query.Substring(0, orderIndex);
                order = query.Substring(orderIndex);
            }
            else
            {
                select = query;
            }

            return CreateQueryWithLimits(select, where, order, limits);
        }

        /// <summary>
        /// Puts the query back together with "cstcde.recnum in (limits)" added. This happens only
        /// while the cost code view panel is visible and there is no year limit; otherwise the
        /// query is returned with the same three parts.
        /// </summary>
        private string CreateQueryWithLimits(string select, string where, string order, string limits)
        {
            string newQuery = select;

            // The panel's visibility is the switch for applying limits, which is why
            // ConfigureCostCodeView must run before the limit queries are built.
            if (pnlCostCodeViews.Visible)
            {
                // For example, limits "5,9" on " where x=1" give " where x=1 and cstcde.recnum in
                // (5,9)", and without a where clause they give " where cstcde.recnum in (5,9)".
                if (!string.IsNullOrEmpty(limits) && string.IsNullOrEmpty(limitsYear))
                {
                    if (!string.IsNullOrEmpty(where))
                    {
                        newQuery = newQuery + where + " and cstcde.recnum in (" + limits + ")" + order;
                    }
                    else
                    {
                        newQuery = newQuery + " where cstcde.recnum in (" + limits + ")" + order;
                    }
                }
                else
                {
                    // Empty limits leave the query unchanged. Without a year view either, there is
                    // nothing to choose between, so the panel is hidden again.
                    newQuery = newQuery + where + order;
                    if (string.IsNullOrEmpty(limitsYear))
                    {
                        pnlCostCodeViews.Visible = false;
                    }
                }
            }
            else
            {
                newQuery = newQuery + where + order;
            }

            return newQuery;
        }

        /// <summary>
        /// Sets up the cost code view choices from the job, subcontract, purchase order and year limits
        /// </summary>
        private void ConfigureCostCodeView()
        {
            // The combobox starts as All, Job, Job and Phase, Subcontract, Purchase Order, Current
            // Year (indexes 0 to 5). Items are removed from the end first so that the lower
            // indexes still name the same entries.
            if (jobValue > 0)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    if (JobHasBudget(connection))
                    {
                        // With a budget, Current Year is always dropped. With no subcontract or PO
                        // limits, the list becomes All, Job, Job and Phase.
                        cmbCostCodeViews.Items.RemoveAt(5);
                        if (string.IsNullOrEmpty(limitsSubcontract) && string.IsNullOrEmpty(limitsPO))
                        {
                            // Setting SelectedIndex here fires SelectedIndexChanged, but the
                            // handler returns early because isFormLoading is still true.
                            cmbCostCodeViews.Items.RemoveAt(4);
                            cmbCostCodeViews.Items.RemoveAt(3);
                            if (JobHasPhases(connection))
                            {
                                cmbCostCodeViews.SelectedIndex = 2; // show it Job and Phase
                            }
                            else
                            {
                                // If the job has no phases other than the default, the list is
                                // All, Job, and Job is selected.
                                cmbCostCodeViews.Items.RemoveAt(2);
                                cmbCostCodeViews.SelectedIndex = 1; // show it Job only
                            }
                        }
                        else if (!string.IsNullOrEmpty(limitsSubcontract))
                        {
                            // With subcontract limits the list is All, Job, Job and Phase,
                            // Subcontract, and index 3 selects Subcontract.
                            cmbCostCodeViews.Items.RemoveAt(4);
                            cmbCostCodeViews.SelectedIndex = 3; // show it Subcontract Only
                        }
                        else
                        {
                            // With only PO limits, Subcontract is removed, so Purchase Order moves
                            // down to index 3 and is selected.
                            cmbCostCodeViews.Items.RemoveAt(3);
                            cmbCostCodeViews.SelectedIndex = 3; // show it PO Only
                        }
                        // The panel becomes visible whenever the job has a budget. The width added
                        // to MinimumSize in Shown depends on this.
                        pnlCostCodeViews.Visible = true;
                    }
                    else // job budget does not exist
                    {
                        ConfigureCostCodeViewForNoJobBudget();
                    }
                }
            }
            else
            {
                ConfigureCostCodeViewForNoJobBudget();
            }
        }

        /// <summary>
        /// Without a budget there is no Job view. For example, PO limits alone leave All, Purchase
        /// Order; subcontract and PO limits leave All, Subcontract, Purchase Order; and payroll
        /// with only a year limit leaves All, Current Year. Each time index 1 is selected.
        /// </summary>
        private void ConfigureCostCodeViewForNoJobBudget()
        {
            // With no limits of any kind the panel stays hidden, and CreateQueryWithLimits then
            // adds no cstcde clause.
            if (!string.IsNullOrEmpty(limitsSubcontract) || !string.IsNullOrEmpty(limitsPO) || !string.IsNullOrEmpty(limitsYear))
            {
                if (string.IsNullOrEmpty(limitsYear))
                {
                    cmbCostCodeViews.Items.RemoveAt(5);
                }
                if (string.IsNullOrEmpty(limitsPO))
                {
                    cmbCostCodeViews.Items.RemoveAt(4);
                }
                if (string.IsNullOrEmpty(limitsSubcontract))
                {
                    cmbCostCodeViews.Items.RemoveAt(3);
                }
                // Job and Job and Phase are always dropped in this branch. They are removed from
                // the higher index first so that index 1 still names Job when it is removed.
                cmbCostCodeViews.Items.RemoveAt(2);
                cmbCostCodeViews.Items.RemoveAt(1);
                // UpdateView treats a two-item list specially, because index 1 then means
                // whichever limit is left, not Job.
                cmbCostCodeViews.SelectedIndex = 1; // show it based on SC or PO
                pnlCostCodeViews.Visible = true;
            }
            else
            {
                pnlCostCodeViews.Visible = false;
            }
        }

        /// <summary>
        /// A budget exists when reading a recnum from "budget" matched on _idnum = jobValue returns
        /// a non-empty string.
        /// </summary>
        private bool JobHasBudget(Connection connection)
        {
            // jobValue is a decimal, so its ToString form is the value matched.
            string jobId = MiddleMan.GetField(connection, "budget", "_idnum", jobValue.ToString(), "recnum");
            return (!string.IsNullOrEmpty(jobId));
        }

        /// <summary>
        /// Reads every phase row of the job. The row count alone decides the result.
        /// </summary>
        private bool JobHasPhases(Connection connection)
        {
            string sqlText = "Select phsnum from jobphs where recnum = " + jobValue.ToString();
            RowData data = MiddleMan.ReadData(connection, sqlText);
            // more than one row means the job has phases besides the default zero phase
            return data.Count() > 1;
        }

        /// <summary>
        /// Adds, after each field that refers to another table, a column holding that table's
        /// description field, joining the other table under the aliases A, B, C and onward. It
        /// rebuilds the query and records an InsertedColumnTag for each added column so
        /// DisplayFullRecordSet can label them.
        /// </summary>
        private void AddRelatedFieldDescriptionsToQuery(ref string query)
        {
            int relatedColumnsFound = 0;
            List<string> joinStatements = new List<string>();
            Dictionary<int, string> fieldDescriptionFields = new Dictionary<int, string>();
            string jobTable = string.Empty;
            string itemTable = string.Empty;
            string addressTable = string.Empty;
            string whereClause = string.Empty;

            // The tags are rebuilt from scratch on every call, so they always describe the latest
            // query.
            insertedColumnTags.Clear();

            // Everything from " where " on is kept and put back after the new joins, including any
            // order by that follows it.
            int whereIndex = query.IndexOf(" where ", StringComparison.OrdinalIgnoreCase);
            if (whereIndex > -1)
            {
                whereClause = query.Substring(whereIndex);
            }

            // GetFieldListFromQuery lowercases the list, so the field names and join conditions
            // built from it are lowercase.
            string[] fields = GetFieldListFromQuery(query).Split(new char[] { ',' });
            for (int fieldIndex = 0; fieldIndex < fields.Length; fieldIndex++)
            {
                // Only fields whose properties name a related field get a description column. A
                // field with no relation returns an empty string and is skipped.
                string relatedField = GetRelatedField(fields[fieldIndex]);
                if (relatedField.Length > 0)
                {
                    // These related targets never get a join or a description column.
                    switch (relatedField)
                    {
                        case "budget.recnum":
                        case "cstcmp.recnum":
                        case "hrscmp.recnum":
                        case "untcmp.recnum":
                        case "propsl.recnum":
                        case "ptotkf.recnum":
                        case "schlin.recnum":
                        case "untprp.recnum":
                            continue;
                    }

                    bool joinStatementAdded = false;
                    // Relies on a six-character table name before the dot. For "actrec.recnum" the
                    // join table is actrec and Substring(7) gives the joined field recnum.
                    string joinTable = relatedField.Substring(0, 6);
                    // The alias letter comes from the number of description columns added so far:
                    // the first gets A, the second B. The remids case uses the fixed alias Z for
                    // its second join.
                    string joinTableAlias = ((char)(65 + relatedColumnsFound)).ToString();

                    // A phase joins on both the job and the phase number, so it only gets a
                    // description if an actrec field came earlier in the list and set jobTable to
                    // a 13-character table.field.
                    if (relatedField.ToLower() == "jobphs.phsnum")
                    {
                        // Length 13 is the length of a six-character table, a dot and a
                        // six-character field, which tells whether jobTable has been set.
                        if (jobTable.Length == 13)
                        {
                            joinStatementAdded = true;
                            joinStatements.Add(" left join " + joinTable + " " + joinTableAlias + " on " + jobTable + " = " + joinTableAlias + ".recnum and " +
                                fields[fieldIndex] + " = " + joinTableAlias + ".phsnum");
                        }
                    }
                    else if (relatedField.ToLower() == "lgrsub.recnum")
                    {
                        // A subledger joins on its control account, so an lgract field has to
                        // appear earlier in the list to supply it.
                        if (itemTable.Length == 13)
                        {
                            joinStatementAdded = true;
                            joinStatements.Add(" left join " + joinTable + " " + joinTableAlias + " on " + itemTable + " = " + joinTableAlias + ".ctract and " + fields[fieldIndex] + " = " + joinTableAlias + ".recnum");
                        }
                    }
                    else if (relatedField.ToLower() == "srvloc.locnum")
                    {
                        // A service location joins on the client, so a reccln field has to appear
                        // earlier in the list.
                        if (addressTable.Length == 13)
                        {
                            joinStatementAdded = true;
                            joinStatements.Add(" left join " + joinTable + " " + joinTableAlias + " on " + addressTable + " = " + joinTableAlias + ".recnum and " + fields[fieldIndex] + " = " + joinTableAlias + ".locnum");
                        }
                    }
                    else if (relatedField.ToLower() == "remids.recnum")
                    {
                        // Two joins are added here and the description is registered directly.
                        // joinStatementAdded stays false so that the generic registration below
                        // does not add a second one.
                        joinStatementAdded = false; // because we need to add two joins in this case
                        joinStatements.Add(" left join " + joinTable + " " + joinTableAlias + " on " + fields[fieldIndex] + " = " + joinTableAlias + ".recnum");
                        joinStatements.Add(" left join employ Z on " + joinTableAlias + ".empnum = Z.recnum");
                        // The key is the position in the final field list: the field's own index
                        // plus the description columns already inserted before it, plus one to
                        // follow it.
                        fieldDescriptionFields.Add(fieldIndex + 1 + relatedColumnsFound, "Z.fulfst");
                        InsertedColumnTag newtag = new InsertedColumnTag(fieldIndex + 1 + relatedColumnsFound, fields[fieldIndex].Trim(), "employ.recnum");
                        insertedColumnTags.Add(newtag);
                        ++relatedColumnsFound;
                    }
                    else if (relatedField.ToLower().EndsWith(@".recnum"))
                    {
                        // Any other reference to a recnum gets a join on that field. The field is
                        // also remembered when it points at a job, ledger account or client,
                        // because later phase, subledger and location fields join through it.
                        joinStatementAdded = true;
                        joinStatements.Add(" left join " + joinTable + " " + joinTableAlias + " on " + fields[fieldIndex] + " = " + joinTableAlias + "." + relatedField.Substring(7));
                        // jobTableAlias is saved for Mak_Rcd_Set, which filters inactive jobs
                        // through this alias in the schedl job-and-phase lookup.
                        if (joinTable == FileList.ACTREC)
                        {
                            jobTable = fields[fieldIndex];
                            jobTableAlias = joinTableAlias;
                        }
                        else if (joinTable == FileList.LGRACT)
                        {
                            itemTable = fields[fieldIndex];
                        }
                        else if (joinTable == FileList.RECCLN)
                        {
                            addressTable = fields[fieldIndex];
                        }
                    }

                    if (joinStatementAdded)
                    {
                        // Example: fields a,b,c where a and c are related. a is at index 0, so its
                        // description goes to 1. c is at index 2 with one column already added, so
                        // its goes to 2+1+1=4, giving a,A.desc,b,c,B.desc.
                        fieldDescriptionFields.Add(fieldIndex + 1 + relatedColumnsFound, joinTableAlias + @"." + DataDefs.GetDescriptionFieldName(joinTable));
                        InsertedColumnTag newtag = new InsertedColumnTag(fieldIndex + 1 + relatedColumnsFound, fields[fieldIndex].Trim(), relatedField.Trim());
                        insertedColumnTags.Add(newtag);
                        ++relatedColumnsFound;
                    }
                }
            }

            // With no related fields found, the query is returned untouched, so any joins it
            // already has are kept.
            if (relatedColumnsFound > 0)
            {
                // fieldsTokens is the converted list, which includes each original field and its description field inserted after it
                List<string> fieldsTokens = fields.ToList();

                // The keys grow with each field, so inserting them in the order they were added
                // keeps every later position correct.
                foreach (KeyValuePair<int, string> kvp in fieldDescriptionFields)
                {
                    fieldsTokens.Insert(kvp.Key, kvp.Value);
                }

                StringBuilder fieldsSb = new StringBuilder();
                foreach (string fieldToken in fieldsTokens)
                {
                    fieldsSb.Append(fieldToken + ",");
                }

                StringBuilder joinsSb = new StringBuilder();
                foreach (string join in joinStatements)
                {
                    joinsSb.Append(join);
                }

                // The rebuilt query begins "Select fields from WndTbl", followed by every join and
                // then the kept where clause. Any text that sat between the table and " where " in
                // the old query is not carried over.
                query = @"Select " + fieldsSb.ToString().TrimEnd(new char[] { ',' }) + @" from " + GlobalConstants.WndTbl +
                    joinsSb.ToString() + whereClause;
            }
        }

        /// <summary>
        /// True when the caller's field is not from this table, or is an mscfld position. The value
        /// then has to be matched through the related field and not the caller's own column.
        /// </summary>
        private bool IsSearchByRelatedField(string callingDataField)
        {
            bool searchByRelatedField = false;

            // An mscfld caller knows only a position, not a table, so it is always treated as
            // related.
            if (callingDataField.ToLower().StartsWith(@"mscfld"))
            {
                // no table name (calling routine doesnt know the WndTable or the field name so just gets the position)
                searchByRelatedField = true;
            }
            else if (callingDataField.Substring(0, 6).ToLower() != GlobalConstants.WndTbl.ToLower())
            {
                searchByRelatedField = true;
            }

            return searchByRelatedField;
        }

        /// <summary>
        /// Returns the RelFld property of the given table.field, for example "actrec.recnum". An
        /// empty result means there is no relation.
        /// </summary>
        private string GetRelatedField(string callingDataField)
        {
            return MiddleMan.Dbs_Get_Prp_New(callingDataField).RelFld;
        }

        /// <summary>
        /// Records the column, without its table, and WndVal as text for DisplayFullRecordSet to
        /// locate. WndVal is cleared so that a later load does not reuse it.
        /// </summary>
        private void SetInitialLookupValue(string tableDotField)
        {
            // Substring(7) skips the six-character table and the dot, so "actrec.recnum" gives
            // "recnum".
            lookupFieldName = tableDotField.Substring(7);
            lookupFieldValue = GlobalConstants.WndVal.ToString();
            GlobalConstants.WndVal = 0m;
            loadWithQueryOrRecord = true;
        }

        /// <summary>
        /// Decides which column's value is passed back. A caller from this table returns its own
        /// field; otherwise the caller's field properties supply the related field in this table;
        /// with no caller the record number of WndTbl is used.
        /// </summary>
        private string GetDataColumnField(string callingField)
        {
            if (!string.IsNullOrEmpty(callingField))
            {
                // The first six characters are compared as they are, while WndTbl is lowercased,
                // so a caller field in upper case takes the related-field branch.
                if (GlobalConstants.WndTbl.ToLower() == callingField.Substring(0, 6))
                {
                    return callingField;
                }
                else
                {
                    // find the table dot field data column that points to this callingField as the RelatedField
                    return (from tableFields in MiddleMan.fieldProps.Values
                            where tableFields.TblNme == callingField.Substring(0, 6).ToLower() &&
                                tableFields.FldNme == callingField.Substring(7).ToLower()
                        select tableFields).FirstOrDefault().RelFld;
                }
            }
            else
            {
                // With no calling field, the record number is what gets returned.
                return GlobalConstants.WndTbl + @".recnum";
            }
        }

        /// <summary>
        /// Returns the table description from the first field property entry of the table, used as
        /// the window caption.
        /// </summary>
        private string GetTableDescription(string table)
        {
            return (from tableFields in MiddleMan.fieldProps.Values
                    where tableFields.TblNme == table
                    select tableFields).FirstOrDefault().TblDsc;
        }

        /// <summary>
        /// Function used to determine if a record exists that contains the original value of the
        /// extended Data Control.
        /// </summary>
        private bool RecordExists(Connection connection, string dataField, decimal dataValue)
        {
            // Splits the table.field into the table and the field after the dot, and checks for a
            // row whose field equals the value.
            return MiddleMan.RecordExists(connection, dataField.Substring(0, 6), dataValue.ToString(), dataField.Substring(7));
        }

        // cannot use datasource and column names to set column widths, since fields query could be different
        // whenever a new field list becomes available, we need to set column widths (explicitly from Tag or user setting)
        private void InitGrid(string userFieldList)
        {
            // Applies the saved widths by position. Entry i of userFieldList applies to grid
            // column i only when its first 13 characters equal that column's Tag, so a reordered
            // or changed field list keeps its default widths.
            string fieldWidth = string.Empty;

            // format the columns width if contain string or numeric data
            for (int columnIndex = 0; userFieldList.Length > 0 && columnIndex < dataGridView1.Columns.Count; columnIndex++)
            {
                // Str_Nxt_Stx takes the next bar-separated entry and shortens userFieldList, so
                // the loop stops when either the list or the columns run out.
                fieldWidth = MBString.Str_Nxt_Stx(ref userFieldList, "|");
                if (fieldWidth.Substring(0, 13) == dataGridView1.Columns[columnIndex].Tag.ToString())
                {
                    // This drops the table.field part before the dash. From "actrec.jobnme-<150",
                    // "<150" is left, and Substring(1) gives the width 150.
                    MBString.Str_Nxt_Stx(ref fieldWidth, "-");
                    dataGridView1.Columns[columnIndex].Width = (int)MBString.Str_Num_Val(fieldWidth.Substring(1));
                }
            }

            // The saved sort is applied by column index only after the columns exist.
            SetSortColumn();
        }

        /// <summary>
        /// Reads the saved settings for this table and user. The "SQL" format is "SQL", form
        /// bounds, sort, outline path with splitter, and the field list, separated by CHR165. The
        /// "2001B" format is converted by SalvageWhatWeCanFromOldStyle, and any other content
        /// leaves the defaults.
        /// </summary>
        private void GetUserSettings(Connection connection, out string userOutlineSelection, out string userFieldList)
        {
            userOutlineSelection = string.Empty;
            userFieldList = string.Empty;
            string formSettings = string.Empty;
            // The out parameter receives the key of the record read, which Sav_Wnd_Dft deletes
            // before writing the new settings.
            string windowDefaults = FormManager.GetUserSettingsForLookupWindow(connection, GlobalConstants.WndTbl, out shortUserNameWindowDefaults);
            if (!string.IsNullOrEmpty(windowDefaults))
            {
                // Each Str_Nxt_Stx call removes the part it returns, so the reads below go through
                // the fields in order.
                string windowDefaultsVersion = MBString.Str_Nxt_Stx(ref windowDefaults, MBString.CHR165);
                if (windowDefaultsVersion == @"SQL")
                {
                    formSettings = MBString.Str_Nxt_Stx(ref windowDefaults, MBString.CHR165);
                    string sortSettings = MBString.Str_Nxt_Stx(ref windowDefaults, MBString.CHR165);
                    // "NONE" means no column was sorted when the window was saved.
                    // sortingColumnTableDotField is cleared too, so the first column is used
                    // later.
                    if (sortSettings == "NONE")
                    {
                        sortingColumn = 0;
                        sortDirection = string.Empty;
                        sortingColumnTableDotField = string.Empty;
                    }
                    else
                    {
                        // Sav_Wnd_Dft writes index|direction, for example "2|<". The number
                        // becomes sortingColumn and the text after the bar becomes sortDirection.
                        sortingColumn = (int)MBString.Str_Num_Val(sortSettings);
                        sortDirection = sortSettings.Substring(sortSettings.IndexOf(@"|") + 1);
                    }

                    // The outline part still holds path and splitter distance separated by CHR163.
                    // SetFormProperties splits them, and what is left after that goes to
                    // userFieldList.
                    userOutlineSelection = MBString.Str_Nxt_Stx(ref windowDefaults, MBString.CHR165);
                    userFieldList = windowDefaults;
                }
                else if (windowDefaultsVersion == @"2001B")
                {
                    // This branch leaves userFieldList empty, so the default field list is used.
                    SalvageWhatWeCanFromOldStyle(windowDefaults, ref userOutlineSelection, ref formSettings);
                }
                // It runs for both formats, applying the saved bounds and the splitter and cutting
                // the outline path down to the path alone.
                SetFormProperties(formSettings, ref userOutlineSelection);
            }
        }

        /// <summary>
        ///  Try to salvage what we can from the old MSCTBL records.  This converts the TWIPS from 2001.B to
        ///  try to maintain the general size and position.  But the inital field list is NOT reliable
        ///  since the 2001.B version did not SAVE the values properly.
        /// </summary>
        /// <param name="userDefaults"></param>
        /// <param name="userOutlineSelection"></param>
        /// <param name="formSettings"></param>
        private void SalvageWhatWeCanFromOldStyle(string userDefaults, ref string userOutlineSelection, ref string formSettings)
        {
            // The old record's values are read in the order top, left, height, width and converted
            // from twips to pixels.
            double top = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref userDefaults, MBString.CHR165));
            double left = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref userDefaults, MBString.CHR165));
            double height = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref userDefaults, MBString.CHR165));
            double width = (double)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref userDefaults, MBString.CHR165));
            formSettings = Convert.ToInt32(MBNumber.TwipsToPixelsX(top)).ToString() + @"|";
            formSettings += Convert.ToInt32(MBNumber.TwipsToPixelsY(left)).ToString() + @"|";
            formSettings += Convert.ToInt32(MBNumber.TwipsToPixelsX(width)).ToString() + @"|";
            formSettings += Convert.ToInt32(MBNumber.TwipsToPixelsY(height)).ToString();

            // skip over fields that had nonsense like MSCFLD01 here
            MBString.Str_Nxt_Stx(ref userDefaults, MBString.CHR165);
            MBString.Str_Nxt_Stx(ref userDefaults, MBString.CHR165);

            // The field-list slot of the old layout can carry an outline path and a splitter
            // position separated by CHR163. The splitter is converted to pixels and the pair
            // rebuilt as path, CHR163, splitter, CHR165 for SetFormProperties to read.
            string fieldList = MBString.Str_Nxt_Stx(ref userDefaults, MBString.CHR165);
            if (fieldList.Contains(MBString.CHR163))
            {
                string outlineExpanded = MBString.Str_Nxt_Str(1, ref fieldList, MBString.CHR163);
                // The numeric value is converted through Single before TwipsToPixelsX.
                int outlineSplitPoint = (int)MBNumber.TwipsToPixelsX((double)(Single)MBString.Str_Num_Val(fieldList));
                userOutlineSelection = outlineExpanded + MBString.CHR163 + outlineSplitPoint + MBString.CHR165;
            }
            else
            {
                userOutlineSelection = fieldList;
            }
        }

        /// <summary>
        /// formSettings is "left|top|width|height", written by Sav_Wnd_Dft. An empty string changes
        /// nothing, and the outline selection then keeps its splitter suffix.
        /// </summary>
        private void SetFormProperties(string formSettings, ref string userOutlineSelection)
        {
            if (!string.IsNullOrEmpty(formSettings))
            {
                int left = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref formSettings, @"|"));
                int top = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref formSettings, @"|"));
                int width = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref formSettings, @"|"));
                int height = (int)MBString.Str_Num_Val(formSettings);

                // The saved bounds replace the designer position before the window is shown.
                this.SetBounds(left, top, width, height);

                // splitPercent comes before Outline1 so get splitPercent and leave
                // Outline1 settings in the string
                string tempOutlineStr = userOutlineSelection;
                // For "3|12|<CHR163>180", the outline selection becomes "3|12|" and the splitter
                // distance 180.
                userOutlineSelection = MBString.Str_Nxt_Stx(ref tempOutlineStr, MBString.CHR163);
                splitContainer1.SplitterDistance = (int)MBString.Str_Num_Val(tempOutlineStr);
            }
        }

        /// <summary>
        /// Fills the outline from GetOutLineContent, collapses its panel when there is nothing to
        /// show, and restores the saved selection only when the window is not opening on a preset
        /// search or record.
        /// </summary>
        private void InitOutline(string userOutlineSelection)
        {
            lblClassTitle.Top = 5;
            lblClassTitle.Left = 2;

            // GetOutLineContent sets isPartsOrAssemblies, which the test below depends on.
            string outlineContents = GetOutLineContent(GlobalConstants.WndTbl);

            if (!String.IsNullOrEmpty(outlineContents))
            {
                // Class trees need the plus and minus images for expandable nodes and are indented
                // to the right of the icon. Flat lists use no image list.
                if (!string.IsNullOrEmpty(isPartsOrAssemblies))
                {
                    OutLine1.ImageList = imgLeaves;
                    DisplayPartAssemblyTree(outlineContents);
                    lblClassTitle.Left = 21;
                }
                else
                {
                    OutLine1.ImageList = null;
                    DisplayClassList(OutLine1, outlineContents);
                }

                // The panel is reopened explicitly, because GetClassList may have collapsed it
                // when it had no query.
                splitContainer1.Panel1Collapsed = false;
            }
            else
            {
                // The outline is hidden, and GetOutlineCriteria then adds no criteria since
                // OutLine1 is not visible.
                splitContainer1.Panel1Collapsed = true;
            }

            // dont need to validate on the user data if we are preselecting a search result
            if (!loadWithQueryOrRecord && !splitContainer1.Panel1Collapsed)
            {
                // Selecting the saved node fires AfterSelect. During the load DoAfterSelect only
                // stores its criteria in outlineCriteria for Shown.
                SetOutlineToDefault(userOutlineSelection);
            }
        }

        /// <summary>
        /// Turns GlobalConstants.WndSql into a " where ..." clause. A quoted value becomes a LIKE
        /// prefix search on a named field; anything else is used as raw criteria, with the table
        /// name added when it starts with a bare field name.
        /// </summary>
        private string FormatStartsWithSearchCriteria(string searchData)
        {
            string whereClause = string.Empty;
            string fieldToSearch = string.Empty;

            // WndSql is consumed here so that it does not apply to the next lookup, and
            // loadWithQueryOrRecord skips restoring the saved outline selection.
            GlobalConstants.WndSql = string.Empty;
            loadWithQueryOrRecord = true;

            string escapeModifier = string.Empty;

            // When the first space is past position 12, the six characters after the first six are
            // taken as the field name and qualified with WndTbl.
            if (searchData.IndexOf(@" ") > 12)
            {
                fieldToSearch = GlobalConstants.WndTbl + @"." + searchData.Substring(6, 6);
            }

            // startSearch is 0 when there is no double quote, which selects the raw criteria
            // branch below.
            int startSearch = searchData.IndexOf("\"") + 1; // move past the "
            
            if (startSearch > 0)
            {
                int endSearch = searchData.LastIndexOf("\"");
                // The text between the first and last double quote is used, with single quotes
                // doubled so that the value stays inside the SQL string literal.
                string searchString = searchData.Substring(startSearch, endSearch - startSearch).Replace("'", "''");

                // For "abc", the clause is "field like 'abc%'". A leading * sets the % modifier,
                // so "*abc" gives "like '%abc%'".
                if (searchString.StartsWith(@"*"))
                {
                    escapeModifier = @"%";
                    searchString = searchString.Substring(1);
                }

                if (searchString.EndsWith(@"*"))
                {
                    escapeModifier = @"%";
                    searchString = searchString.TrimEnd(new char[] { '*' });
                }

                // If the search text contains this character, the LIKE is given an ESCAPE clause
                // naming it. Otherwise no escape is declared.
                string escapeCharacter = "¦";
                if (searchString.Contains(escapeCharacter))
                {
                    whereClause = string.Format(@" where {0} like '" + escapeModifier + @"{1}%' ESCAPE '" + escapeCharacter + @"'",
                        fieldToSearch, searchString);
                }
                else
                {
                    whereClause = string.Format(@" where {0} like '" + escapeModifier + @"{1}%'", fieldToSearch, searchString);
                }
            }
            else
            {
                // A space at position 6 means the criteria begin with a six-character field name,
                // for example "status = 2" becoming "actrec.status = 2".
                if (searchData.IndexOf(@" ") == 6)
                {
                    searchData = GlobalConstants.WndTbl + @"." + searchData;
                }
                whereClause = @" where " + searchData; // Regular Expression Search: table.field operator 'string', or table.field between number and number

            }
            return whereClause;
        }

        /// <summary>
        /// Returns only a fragment to append: " where criteria" if the query has no " where " yet,
        /// and " and criteria" otherwise. The callers add the result to the query themselves.
        /// </summary>
        private string ModifyQuery(string query, string criteria)
        {
            // Leading spaces are trimmed so that the checks on character 6 look at the right
            // position.
            criteria = criteria.TrimStart();
            // Criteria that already start with the table name, or with a parenthesis as the
            // security lists do, are left alone. A six-character word followed by a space is taken
            // as a bare field of WndTbl.
            if (!criteria.StartsWith(GlobalConstants.WndTbl) && !criteria.StartsWith("(") && criteria.Length > 6)
            {
                if (criteria[6].ToString() == " ") // it does not begin with the tablename of the window
                {
                    // a bare field name, so we need to add the table name
                    criteria = GlobalConstants.WndTbl + @"." + criteria;
                }
            }
            
            // The test lowercases the query, so " WHERE " counts as well.
            if (query.ToLower().Contains(@" where "))
            {
                return @" and " + criteria;
            }
            else
            {
                return @" where " + criteria;
            }
        }

        /// <summary>
        /// The job list is wrapped in parentheses, so it combines with other criteria as one
        /// condition.
        /// </summary>
        private string CreateJobSecurityList(string query, string relatedField)
        {
            string jobCriteria = BuildWhereClauseFromValidJobsList(relatedField);
            return ModifyQuery(query, jobCriteria);
        }

        /// <summary>
        /// With user jobs 12 and 40 and field jobnum on actpay, the result is "(actpay.jobnum = 0
        /// or actpay.jobnum = 12 or actpay.jobnum = 40)". The 0 term keeps rows with no job
        /// visible.
        /// </summary>
        private string BuildWhereClauseFromValidJobsList(string relatedField)
        {
            // The table prefix is always added, so relatedField has to be a bare field name.
            string jobCriteria = @"(" + GlobalConstants.WndTbl + "." + relatedField + " = 0";
            foreach (decimal jobNumber in JobSecurity.UserJobList)
            {
                jobCriteria += @" or " + GlobalConstants.WndTbl + "." + relatedField + @" = " + jobNumber.ToString();
            }
            jobCriteria += @")";
            return jobCriteria;
        }

        /// <summary>
        /// Builds "(payrec.empnum != 5 And payrec.empnum != 9)" from the restricted employees and
        /// returns it as a where or and fragment. It returns an empty string when the list is
        /// empty.
        /// </summary>
        private string CreatePayrollRecordQuery(string query)
        {
            string payrollCriteria = string.Empty;

            // No restricted employees means no extra condition, so appending the empty result
            // leaves the query unchanged.
            if (PayrollSecurity.RestrictedEmployeeList.Count > 0)
            {
                payrollCriteria = "(";
                string andKeyWord = string.Empty;
                foreach (decimal employeeNum in PayrollSecurity.RestrictedEmployeeList)
                {
                    payrollCriteria += andKeyWord + @"payrec.empnum != " + employeeNum.ToString();
                    andKeyWord = @" And ";
                }
                payrollCriteria += @")";
            }

            // payrollCriteria is non-empty only when the loop ran.
            if (payrollCriteria.Length > 0)
            {
                return ModifyQuery(query, payrollCriteria);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds the same exclusion as CreatePayrollRecordQuery, but against lgrtrn.empnum.
        /// </summary>
        private string CreateLedgerPayrollSecurityQuery(string query)
        {
            string payrollCriteria = string.Empty;

            if (PayrollSecurity.RestrictedEmployeeList.Count > 0)
            {
                payrollCriteria = "(";
                string andKeyWord = string.Empty;
                foreach (decimal employeeNum in PayrollSecurity.RestrictedEmployeeList)
                {
                    payrollCriteria += andKeyWord + @"lgrtrn.empnum != " + employeeNum.ToString();
                    andKeyWord = @" And ";
                }
                payrollCriteria += @")";
            }

            if (payrollCriteria.Length > 0)
            {
                return ModifyQuery(query, payrollCriteria);
            }
            else
            {
                return string.Empty;
            }
        }

        // ******************* Event Handlers *******************

        public void OnRefresh_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The menu item and the toolbar Refresh button both run the same refresh.
            DoRefresh();
        }

        /// <summary>
        /// Runs the current query again, clearing the typed filter and keeping the view, outline
        /// and inactive choices. The picked rows are painted again in pick-list mode, because
        /// rebinding loses the row styles.
        /// </summary>
        private void DoRefresh()
        {
            // Clearing Text1 fires TextChanged, which returns early for empty text. The old row
            // filter disappears because the data is reloaded.
            Text1.Clear();
            if (Mnu_ShowInactive.Checked)
            {
                // Mak_Rcd_Set sets currentQuery to the query it runs, so the query without the
                // inactive column is saved and put back. The inactive toggle needs it.
                string tempQuery = currentQuery;
                Mak_Rcd_Set(this.currentQueryWithInactive);
                currentQuery = tempQuery;
            }
            else
            {
                Mak_Rcd_Set(this.currentQuery);
            }

            // The grid selects a row on binding. Clearing it here stops a picked row from looking
            // selected.
            dataGridView1.ClearSelection();
            SetSortColumnByFieldName();

            if (isPickListMode)
            {
                HighlightSelectedRows();
            }
        }

        /// <summary>
        /// The form's HelpContextID decides which help page is opened.
        /// </summary>
        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (HelpManager help = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                help.ShowHelp(HelpContextID);
            }
        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            this.Close();
        }

        /// <summary>
        /// Every toolbar button is wired here by ConfigureToolBar and dispatched by its Name. Focus
        /// moves to the grid first, so the SendKeys navigation below reaches it.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // SendKeys delivers keys to whatever control has focus, so the grid has to receive
                // focus before the switch.
                FormManager.Frm_Set_Fcs(dataGridView1);
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        // The first and last jumps need more than one row. With a single row there
                        // is nowhere to go.
                        if (dataGridView1.Rows.Count > 1)
                        {
                            dataGridView1.FirstDisplayedScrollingRowIndex = 0;
                            dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
                        }
                        break;

                    case "btnLast":
                        if (dataGridView1.Rows.Count > 1)
                        {
                            dataGridView1.FirstDisplayedScrollingRowIndex = dataGridView1.Rows.Count - 1;
                            dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[0];
                        }
                        break;

                    case "btnNext":
                        // Next, previous and the page commands act as the arrow and page keys
                        // would in the focused grid.
                        SendKeys.Send("{DOWN}");
                        break;

                    case "btnPrevious":
                        SendKeys.Send("{UP}");
                        break;

                    case "btnNextPage":
                        SendKeys.Send("{PGDN}");
                        break;

                    case "btnPreviousPage":
                        SendKeys.Send("{PGUP}");
                        break;

                    case "btnRefreshLookup":
                        OnRefresh_Click(null, null);
                        break;

                    case "btnInsertItems":
                        Mnu_Pick_Click(Mnu_Pick, eventArgs);
                        break;

                    case "btnInsertAll":
                        Mnu_PickAll_Click(Mnu_PickAll, eventArgs);
                        break;

                    case "btnQuickAdd":
                        Mnu_QuickAdd_Click(Mnu_QuickAdd, eventArgs);
                        break;
                }

                // After any command the typed filter text is cleared. Clearing the text does not
                // reset the row filter already applied.
                Text1.Text = string.Empty;
                Cursor.Current = Cursors.Default;
            }
            catch ( Exception e )
            {
                // Any exception from the commands is shown to the user and not rethrown.
                MBMessageBox.mbMsgBox("Unable to execute command. Error information: " + e.Message);
            }
        }

        /// <summary>
        /// Saves the window settings in the "SQL" format that GetUserSettings reads:
        /// left|top|width|height, the sort as "index|&gt;" or "NONE", the outline path with the
        /// splitter distance, and the columns as "table.field-&gt;width" or
        /// "table.field-&lt;width". The settings are stored in a transaction.
        /// </summary>
        private void Sav_Wnd_Dft()
        {
            string CHR165 = MBString.CHR165;

            StringBuilder formDefaults = new StringBuilder();
            formDefaults.Append(string.Empty);

            string anyRandomKey = string.Empty;
            // The key joins the table, "WndDft" and the user name in upper case, and is cut to at
            // most 150 characters.
            anyRandomKey = (GlobalConstants.WndTbl + @"WndDft" + GlobalConstants.CurUsr.ToUpper());
            anyRandomKey = anyRandomKey.Substring(0, Math.Min(anyRandomKey.Length, 150));
            // The key is padded to exactly 150 characters and uppercased.
            anyRandomKey = MBString.Str_Pad_Wrd(anyRandomKey, 150, false).ToUpper();

            // The array is indexed by DisplayIndex, so the columns are saved in the order the user
            // sees them.
            string[] fieldList = new string[dataGridView1.Columns.Count];

            string fieldDelimiter = string.Empty;

            // The "SQL" prefix marks the format that GetUserSettings parses.
            formDefaults = new StringBuilder("SQL" + CHR165);

            formDefaults.Append(this.Left.ToString() + @"|");
            formDefaults.Append(this.Top.ToString() + @"|");
            formDefaults.Append(this.Width.ToString() + @"|");
            formDefaults.Append(this.Height.ToString() + CHR165);

            // The sort is saved by column index, so it only fits a grid with the same field list.
            if (dataGridView1.SortedColumn == null)
            {
                formDefaults.Append("NONE" + CHR165);
            }
            else
            {
                int sortColumnIndex = dataGridView1.SortedColumn.Index;
                // While inactive records are shown, the inactv column sits at index 0 and moves
                // every other column up by one. Decrementing stores the index the column will have
                // when the window opens without it.
                if (Mnu_ShowInactive.Checked && sortColumnIndex != inactiveColumnIndex)
                {
                    --sortColumnIndex;
                }
                formDefaults.Append(sortColumnIndex.ToString() + "|");
                if (dataGridView1.SortOrder == SortOrder.Ascending)
                {
                    formDefaults.Append(">" + CHR165);
                }
                else
                {
                    formDefaults.Append("<" + CHR165);
                }
            }

            // When the outline is hidden, "NONE" is saved. When nothing is selected, the first
            // node's text is saved instead of a path.
            string fullPath = @"NONE";
            if (!splitContainer1.Panel1Collapsed)
            {
                if (OutLine1.SelectedNode != null)
                {
                    fullPath = FormatFullPath(OutLine1.SelectedNode.FullPath);
                }
                else
                {
                    fullPath = OutLine1.Nodes[0].Text;
                }
            }
            // The CHR163 separator puts the splitter distance after the path, which is how
            // SetFormProperties splits it.
            formDefaults.Append(fullPath + MBString.CHR163);
            formDefaults.Append(splitContainer1.SplitterDistance.ToString() + CHR165);

            // save Field and Field Width
            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                // do not save inactv
                if (column.Tag.ToString() != inactiveColumnField)
                {
                    if (column.DefaultCellStyle.Alignment == DataGridViewContentAlignment.MiddleRight)
                    {
                        // Right alignment means a numeric field, marked with "->", and the rest
                        // get "-<". InitGrid skips this direction character and reads only the
                        // width.
                        fieldList[column.DisplayIndex] = column.Tag.ToString() + "->" + column.Width.ToString();
                    }
                    else
                    {
                        fieldList[column.DisplayIndex] = column.Tag.ToString() + "-<" + column.Width.ToString();
                    }
                }
            }

            // Null slots, left by the skipped inactv column, are not written, and the bar goes
            // only between entries.
            for (int columnIndex = 0; columnIndex < fieldList.Length; columnIndex++)
            {
                if (fieldList[columnIndex] != null)
                {
                    formDefaults.Append(fieldDelimiter + fieldList[columnIndex]);
                    fieldDelimiter = @"|";
                }
            }

            // Both writes go in one transaction: the previous record named by
            // shortUserNameWindowDefaults is deleted, then the record under the new key is
            // written.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        // Without an earlier key there is nothing to delete, so only the write
                        // runs.
                        if (!string.IsNullOrEmpty(shortUserNameWindowDefaults))
                        {
                            MiddleMan.DeleteRecordNoFailure(transaction, FileList.MSCTBL, shortUserNameWindowDefaults, "dtanme");
                        }
                        // The settings are stored in the dtalin field of the MSCTBL row whose
                        // dtanme equals the padded key.
                        MiddleMan.IsUpdatedRecord(transaction, FileList.MSCTBL, "dtalin", formDefaults.ToString(), anyRandomKey, "dtanme");

                        transaction.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException e)
                {
                    MessageStrings.ShowSQLErrorMessage(e.Message);
                }
            }
        }

        /// <summary>
        /// Turns a tree path such as "3 - Steel\12 - Beams" into "3|12|". Each level's text is
        /// split at the TreeView's backslash separator and reduced to its number.
        /// </summary>
        private string FormatFullPath(string path)
        {
            string fullPath = string.Empty;
            string nextPathKey;

            // Str_Nxt_Stx removes each level as it reads it, so the loop ends after the last one.
            while (path.Length > 0)
            {
                nextPathKey = MBString.Str_Nxt_Stx(ref path, @"\"); // note that the delimiter is changed to a |
                fullPath = fullPath + MBString.Str_Num_Val(nextPathKey) + "|";
            }

            return fullPath;
        }

        /// <summary>
        /// Keeps only the fields the user may see. A field is kept only if it is not in
        /// GlobalConstants.ScrLst, its Intrnl property is not 1, and GateKeeper.GK_Lod_Obj allows
        /// it.
        /// </summary>
        private string RemoveColumnsWithRestrictedSecurityAccess(string fieldList)
        {
            string fieldName = string.Empty;
            string revisedList = string.Empty;
            string nextDelim = string.Empty;
            MiddleMan.FldPrp udtFieldProp = new MiddleMan.FldPrp();
            while (fieldList.Length > 0)
            {
                fieldName = MBString.Str_Nxt_Str(1, ref fieldList, @",");
                MiddleMan.Dbs_Get_Prp_New(ref fieldName, ref udtFieldProp);
                // ScrLst is searched as text with IndexOf for the lowercase table.field.
                if (GlobalConstants.ScrLst.IndexOf(fieldName.ToLower()) == -1 && udtFieldProp.Intrnl != 1 &&
                    GateKeeper.GK_Lod_Obj(10, fieldName, 0, String.Empty))
                {
                    revisedList += nextDelim + fieldName;
                    nextDelim = @",";
                }
            }
            return revisedList;
        }

        /// <summary>
        /// Keeps, in the user's order, each user-chosen field that still appears in fieldList.
        /// Saved fields missing from the current default list are dropped.
        /// </summary>
        private string RemoveEncryptedColumns(string fieldList, string userFieldList)
        {
            string resultList = string.Empty;

            string[] fieldArray = fieldList.Split(new char[] { ',' });
            string[] userFieldArray = userFieldList.Split(new char[] { ',' });

            string nextDelimiter = string.Empty;
            // The loop runs over the user's list, so their column order is kept.
            for (int currentField = 0; currentField < userFieldArray.Length; currentField++)
            {
                if (fieldArray.Contains(userFieldArray[currentField]))
                {
                    resultList = resultList + nextDelimiter + userFieldArray[currentField];
                    nextDelimiter = ",";
                }
            }

            return resultList;
        }

        /// <summary>
        /// Keeps the first occurrence of each field in its original order. The check is a substring
        /// match against the list built so far.
        /// </summary>
        private string RemoveDuplicateColumns(string fieldList)
        {
            string resultList = string.Empty;

            string[] fieldArray = fieldList.Split(new char[] { ',' });

            string nextDelimiter = string.Empty;
            for (int currentField = 0; currentField < fieldArray.Length; currentField++)
            {
                if (!(resultList.Contains(fieldArray[currentField])))
                {
                    resultList = resultList + nextDelimiter + fieldArray[currentField];
                    nextDelimiter = @",";
                }
            }

            return resultList;
        }

        /// <summary>
        /// Loads the rows for the query, binds them to the grid, positions the starting row in
        /// single-select mode, and then sets each column's Tag, header text, alignment and date
        /// format from the field properties or from the inserted description tags.
        /// </summary>
        private void DisplayFullRecordSet(string query)
        {
            string ignoreValue = string.Empty;
            string labelForDisplay = string.Empty;
            
            // clear all rows
            dataGridView1.DataSource = null;

            // The grid is detached first, so that the old columns are dropped before the new data
            // is bound.
            data = MiddleMan.GetLookupData(DatabaseConnection.singleton.Database, GlobalConstants.WndTbl, query);
            // CaseSensitive false makes the LIKE row filters used by DisplaySubSet ignore case.
            data.CaseSensitive = false;

            // A new BindingSource on every load ties Find below to the new data.
            bSource = new BindingSource();
            bSource.DataSource = data;

            dataGridView1.DataSource = bSource;

            // Only single-select mode positions a starting row. Pick-list mode starts with nothing
            // selected.
            if (!isPickListMode)
            {
                if (isJobAndPhaseBasedLookup)
                {
                    if (dataGridView1.Columns.Contains(jobFieldName) && dataGridView1.Columns.Contains(phaseFieldName))
                    {
                        // The row is found by comparing the cell text with the ToString form of
                        // jobValue and phaseValue, so both columns have to be present.
                        DataGridViewRow recordToSelect = (from r in dataGridView1.Rows.Cast<DataGridViewRow>()
                                                          where r.Cells[jobFieldName].Value.ToString().Equals(jobValue.ToString()) &&
                                                            r.Cells[phaseFieldName].Value.ToString().Equals(phaseValue.ToString())
                                                          select r).FirstOrDefault();
                        if (recordToSelect != null)
                        {
                            dataGridView1.FirstDisplayedScrollingRowIndex = recordToSelect.Index;
                            dataGridView1.CurrentCell = dataGridView1[0, recordToSelect.Index];
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(lookupFieldName))
                {
                    if (dataGridView1.Columns.Contains(lookupFieldName))
                    {
                        // Cost code and schtsk values are compared with three decimals. A WndVal
                        // of 12 becomes "12.000" to match those rows.
                        if (dataColumnField.Substring(0, 6) == FileList.SCHTSK || dataColumnField.Substring(0, 6) == FileList.CSTCDE)
                        {
                            lookupFieldValue = string.Format("{0:0.000}", MBString.Str_Num_Val(lookupFieldValue));
                        }

                        // if the lookup field exists in the current column list, select the row
                        int initialRecordSelect = bSource.Find(lookupFieldName, lookupFieldValue);
                        // Find returns the row index or -1. Row 0 is skipped, since it is already
                        // current after binding.
                        if (initialRecordSelect > 0)
                        {
                            dataGridView1.FirstDisplayedScrollingRowIndex = initialRecordSelect;
                            dataGridView1.CurrentCell = dataGridView1[0, initialRecordSelect];
                        }
                    }
                }
            }
            
            // The grid columns start with the data column names as their headers. Those names
            // become the table.field Tags before the headers are replaced by the descriptions.
            for (int columnIndex = 0; columnIndex < dataGridView1.Columns.Count; columnIndex++)
            {
                int columnKey = columnIndex;
                if (Mnu_ShowInactive.Checked)
                {
                    --columnKey;
                }
                // While the inactive column is shown it sits at grid index 0, so the index is
                // reduced by one to match the positions recorded before inactv was prepended.
                InsertedColumnTag newtag = insertedColumnTags.Find(x => x.DisplayColumn == columnKey);
                if (newtag != null)
                {
                    dataGridView1.Columns[columnIndex].Tag = newtag.RelatedTableDotField;

                    // The description column's header is "(X Name)", where X is the source
                    // column's header without its leading '*', leading spaces or trailing '#'. A
                    // header that starts with "(" marks it as a description column elsewhere.
                    dataGridView1.Columns[columnIndex].HeaderText =
                        @"(" + GetColumnHeaderTextForField(newtag.TableDotField).TrimStart(new char[] { '*' }).TrimStart(new char[] { ' ' }).TrimEnd(new char[] { '#' }) + @" Name)";
                    dataGridView1.Columns[columnIndex].DefaultCellStyle.Alignment = GetAlignmentForFieldType(@"C", dataGridView1.Columns[columnIndex].Tag.ToString());
                }
                else
                {
                    // because lgract.lngnme is a memo field and isnt allowed in the lookup, lgract.lngnme1 is used in it's place
                    if (GlobalConstants.WndTbl.ToLower() == @"lgract" && dataGridView1.Columns[columnIndex].HeaderText.ToLower() == @"lngnme1")
                    {
                        dataGridView1.Columns[columnIndex].HeaderText = @"lngnme";
                    }

                    // The Tag links the column to WndTbl.field, which the saved settings,
                    // required-column checks, sorting and data column lookup all compare against.
                    dataGridView1.Columns[columnIndex].Tag = GlobalConstants.WndTbl + @"." + dataGridView1.Columns[columnIndex].HeaderText;

                    // The field properties give the localized or user-defined heading, the type
                    // and the alignment. When no entry matches, FldDsc is null and the column
                    // keeps its raw name.
                    MiddleMan.FldPrp tableField = (from tableFields in MiddleMan.fieldProps.Values
                                                   where tableFields.TblNme == GlobalConstants.WndTbl.ToLower() &&
                                                   tableFields.FldNme == dataGridView1.Columns[columnIndex].HeaderText
                                                   select tableFields).FirstOrDefault();

                    if (tableField.FldDsc != null)
                    {
                        string columnName = MBString.GetUserDefOrLocalizedDataIfExists(tableField.FldDsc, tableField.UsrDsc, tableField.CanDsc, GateKeeper.GetProductEdition() == ProductEdition.Canada);

                        // Required columns get a '*' prefix so they can be told apart. The context
                        // menu also uses the list to refuse to hide them.
                        if (requiredColumns.Contains(dataGridView1.Columns[columnIndex].Tag.ToString().ToLower()))
                        {
                            dataGridView1.Columns[columnIndex].HeaderText = @"*" + columnName;
                        }
                        else
                        {
                            dataGridView1.Columns[columnIndex].HeaderText = columnName;
                        }
                        dataGridView1.Columns[columnIndex].DefaultCellStyle.Alignment = GetAlignmentForFieldType(tableField.FldTyp, tableField.TblNme + @"." + tableField.FldNme);
                        if (tableField.FldTyp == "D")
                        {
                            // Date columns use the application's date output format.
                            dataGridView1.Columns[columnIndex].DefaultCellStyle.Format = MBDate.OutputFormat;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inactive columns are centered, numeric ("N") fields are right-aligned and everything
        /// else is left-aligned. Sav_Wnd_Dft records the right alignment as the numeric marker.
        /// </summary>
        private DataGridViewContentAlignment GetAlignmentForFieldType(string fieldType, string tableDotFieldName)
        {
            if (tableDotFieldName == inactiveColumnField)
            {
                return DataGridViewContentAlignment.MiddleCenter;
            }
            else if (fieldType == @"N")
            {
                return DataGridViewContentAlignment.MiddleRight;
            }
            else
            {
                return DataGridViewContentAlignment.MiddleLeft;
            }
        }

        /// <summary>
        /// Filters the loaded rows in memory through the DataView, with no database query. An empty
        /// search gives a prefix match on Text1's text; anything else gives an exact match. The
        /// sorted column is used when there is one, otherwise the first column.
        /// </summary>
        private void DisplaySubSet(string search)
        {
            // The first column is the fallback when no column has been sorted.
            string targetField = dataGridView1.Columns[0].Name;

            if (dataGridView1.SortedColumn != null)
            {
                targetField = dataGridView1.SortedColumn.DataPropertyName.ToString();
            }

            // Empty search means type-ahead. The filter uses the text typed so far.
            if (string.IsNullOrEmpty(search))
            {
                string query = Text1.Text.Replace("'", "''");

                // In a DataView LIKE, the wildcard and bracket characters would change the
                // meaning, so each is wrapped so it matches itself. "50%" becomes "50[%]" and
                // "a[b" becomes "a[[]b".
                if (query.Contains('[') || query.Contains(']') || query.Contains('%') || query.Contains('*'))
                {
                    for (int charIndex = 0; charIndex < query.Length; )
                    {
                        // "[" becomes "[[]" by adding "[]" after it. The index jumps 3 to pass the
                        // added characters.
                        if (query[charIndex] == '[')
                        {
                            query = query.Insert(charIndex + 1, "[]");
                            charIndex += 3;
                        }
                        else if (query[charIndex] == ']' || query[charIndex] == '%' || query[charIndex] == '*')
                        {
                            // The closing bracket is inserted first and the opening one before the
                            // character, giving "[x]". The index then jumps 3.
                            query = query.Insert(charIndex + 1, "]");
                            query = query.Insert(charIndex, "[");
                            charIndex += 3;
                        }
                        else
                        {
                            charIndex++;
                        }
                    }
                }
                // The column is converted to text so that LIKE also works on numeric and date
                // columns.
                data.DefaultView.RowFilter = "convert(" + targetField + ", 'System.String') " + "like '" + query + "%'";
            }
            else
            {
                // An exact search compares the converted text for equality.
                data.DefaultView.RowFilter = "convert(" + targetField + ", 'System.String') " + "= '" + search + "'";
            }

            // Applying a filter redraws the rows, so the picked rows are painted again.
            if (isPickListMode)
            {
                HighlightSelectedRows();
            }
        }

        /// <summary>
        /// Builds "select fields from WndTbl", with " where WndQry" when WndQry is set. The fields
        /// are the saved user list when one exists, otherwise the first ten allowed default fields.
        /// The chosen list is also returned through fieldList.
        /// </summary>
        private string GetLookupQuery(out string fieldList, string userCustomFieldList)
        {
            fieldList = string.Empty;

            string unprocessedFieldList = string.Empty;
            string originalFieldForDataAccess = string.Empty;
            
            // The default lookup fields define which fields the user list may keep.
            unprocessedFieldList = MiddleMan.GetFieldListForLookup(GlobalConstants.WndTbl);

            // A saved user list is cut down to the fields still in the defaults and freed of
            // duplicates. It is not limited to ten.
            if (!string.IsNullOrEmpty(userCustomFieldList))
            {
                string customFieldList = GenerateQueryFields(userCustomFieldList);

                // The user's field names are passed in order, so the saved column order is kept.
                unprocessedFieldList = RemoveEncryptedColumns(unprocessedFieldList, customFieldList);
                unprocessedFieldList = RemoveDuplicateColumns(unprocessedFieldList);
            }
            else if (GlobalConstants.WndTbl == FileList.REMIDS)
            {
                // the note text is not supported in the lookup data set, so the list stops before it
                unprocessedFieldList = MiddleMan.GetFieldListByFieldOrder("remids");
                if (unprocessedFieldList.Contains(",remids.ntetxt"))
                {
                    unprocessedFieldList = unprocessedFieldList.Substring(0, unprocessedFieldList.IndexOf(",remids.ntetxt"));
                }
            }

            // Restricted fields are removed from both the saved and the default lists.
            unprocessedFieldList = RemoveColumnsWithRestrictedSecurityAccess(unprocessedFieldList);
            
            if (string.IsNullOrEmpty(userCustomFieldList))
            {
                // lets not show anymore than 10 fields in the customizable lookup
                for (int fieldCount = 0; unprocessedFieldList.Length > 0 && fieldCount < 10; fieldCount++)
                {
                    fieldList = fieldList + (fieldCount > 0 ? @"," : string.Empty) + MBString.Str_Nxt_Stx(ref unprocessedFieldList, @",");
                }
            }
            else
            {
                fieldList = unprocessedFieldList;
            }

            // The callers add the order clause and the filters to this base query.
            string queryStatement = @"select " + fieldList + @" from " + GlobalConstants.WndTbl;

            if (!String.IsNullOrEmpty(WndQry))
            {
                queryStatement = queryStatement + @" where " + WndQry;
            }

            return queryStatement;
        }

        /// <summary>
        /// Reduces the saved list to field names. "actrec.recnum-&gt;60|actrec.jobnme-&lt;150"
        /// becomes "actrec.recnum,actrec.jobnme".
        /// </summary>
        private string GenerateQueryFields(String userCustomFieldList)
        {
            string fieldList = string.Empty;
            string format = string.Empty;
            string delimiter = string.Empty;

            // Each bar-separated entry is cut at the dash, and the table.field before it is kept.
            while (userCustomFieldList.Length > 0)
            {
                format = MBString.Str_Nxt_Stx(ref userCustomFieldList, @"|");
                fieldList = fieldList + delimiter + MBString.Str_Nxt_Stx(ref format, @"-");
                delimiter = @",";
            }

            return fieldList;
        }

        /// <summary>
        /// Constructor setup: the toolbar is configured, the form is loaded through FormManager,
        /// and the splitter and row height are scaled by GlobalConstants.dpiFactor.
        /// </summary>
        private void InitializeLookUp()
        {
            Mnu_PickAll.Available = false;
            ConfigureToolBar();
            FormManager.Frm_Frm_Lod_Lite(this, false, false);

            // The split container is stretched to the bottom of the client area below its designer
            // top.
            splitContainer1.Height = this.ClientRectangle.Height - splitContainer1.Top;
            splitContainer1.SplitterWidth = (int)(splitContainer1.SplitterWidth * GlobalConstants.dpiFactor);
            splitContainer1.SplitterDistance = (int)(splitContainer1.SplitterDistance * GlobalConstants.dpiFactor);

            // Rows are 20 pixels at the base scale, multiplied by the DPI factor.
            const int ROW_HEIGHT = 20;
            int newRowHeight = (int)(ROW_HEIGHT * GlobalConstants.dpiFactor);
            dataGridView1.RowTemplate.Height = newRowHeight;
            dataGridView1.GridColor = Color.LightGray;

            FormManager.Frm_Set_MinimumFormSize(this);
        }

        /// <summary>
        /// Builds the toolbar. RefreshLookup goes in before the Save button, every other command
        /// button is removed, and Insert Items and Insert All are added before Refresh. Quick Add
        /// is added only for service locations. The order matters because each insert is placed
        /// relative to a button already present.
        /// </summary>
        private void ConfigureToolBar()
        {
            mbToolBar1.ShowExtendedDataControl(Text1);
            // btnSave serves only as an anchor. RemoveAllCommandButtonsExcept removes it right
            // after.
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.RefreshLookup, "btnSave", MBToolBar.InsertRelation.InsertBefore, false);
            // first insert the RefreshLookup command before the Save (above) and then remove all the rest 
            mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnRefreshLookup" });
            // then add the insert commands before the "Refresh Window" button
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.InsertItems, "btnRefreshLookup", MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.InsertAll, "btnInsertItems", MBToolBar.InsertRelation.InsertBefore, false);
            // Quick Add needs a client location other than "-1" or "0" and is offered only when no
            // form named QuickAdd is open. Otherwise the matching menu item is removed.
            if (GlobalConstants.WndTbl.ToLower() == FileList.SRVLOC && GlobalConstants.ClnLoc.Length > 0 && GlobalConstants.ClnLoc != "-1" && GlobalConstants.ClnLoc != "0")
            {
                bool foundQuickAdd = false;
                foreach (Form frm in Application.OpenForms)
                {
                    if (frm.Name == @"QuickAdd")
                    {
                        foundQuickAdd = true;
                        break;
                    }
                }
                if (!foundQuickAdd)
                {
                    mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Text_QuickAdd, "btnInsertItems", MBToolBar.InsertRelation.InsertBefore, true);
                }
                else
                {
                    // remove Mnu_QuickAdd in Options drop down menu
                    Mnu_Options.DropDownItems.RemoveByKey("Mnu_QuickAdd");
                }
            }
            else
            {
                // remove Mnu_QuickAdd in Options drop down menu
                Mnu_Options.DropDownItems.RemoveByKey("Mnu_QuickAdd");
            }

            // The click handlers are attached after all the buttons exist, so every button on both
            // strips goes through Btn_Cmd_Click.
            foreach (ToolStripItem tool in mbToolBar1.toolStrip_DataControl.Items)
            {
                if (tool is ToolStripButton)
                {
                    tool.Click += Btn_Cmd_Click;
                }
            }
            foreach (ToolStripItem tool in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (tool is ToolStripButton)
                {
                    tool.Click += Btn_Cmd_Click;
                }
            }
        }

        /// <summary>
        /// Builds the top level of the parts or assemblies class tree under a "0 - All Classes"
        /// root. Records with the child flag get the plus image, which marks them for loading on
        /// demand by PopulateSelectedNode.
        /// </summary>
        private void DisplayPartAssemblyTree(string treeData)
        {
            if (String.IsNullOrEmpty(treeData))
            {
                return;
            }
            OutLine1.Visible = false;
            OutLine1.Nodes.Clear();
            string placeholder = "";
            string itemNumber = "";
            string haskidFlag = "";
            string parentNodeNumber = "";
            Dictionary<string, TreeNode> nodeList = new Dictionary<string, TreeNode>();

            // The node key "0" and the text starting with 0 mean no class filter:
            // GetOutlineCriteria adds no criteria when the node number is 0.
            OutLine1.Nodes.Add("0", "0 - All Classes", 3, 3);

            // the field values for the treeData object are separated by hex values 09 (tab) 
            while (treeData.Length > 0)
            {
                // Each record takes four tab-separated fields from GetClassList: record number,
                // class name, parent and child flag. The parent is read but not used for placement
                // here.
                itemNumber = MBString.Str_Nxt_Stx(ref treeData, "\t");
                placeholder = MBString.Str_Nxt_Stx(ref treeData, "\t");
                parentNodeNumber = MBString.Str_Nxt_Stx(ref treeData, "\t");
                haskidFlag = MBString.Str_Nxt_Stx(ref treeData, "\t");

                // The text "n - name" lets GetOutlineCriteria and SetOutlineToDefault read the
                // record number from the front of the text.
                OutLine1.Nodes.Add(itemNumber, itemNumber + " - " + placeholder, 3, 3);
                // this 1 or 0 flag is defined in the outline query result
                if (haskidFlag == "1")
                {
                    OutLine1.Nodes[OutLine1.Nodes.Count - 1].ImageKey = "OutlinePlus";
                    OutLine1.Nodes[OutLine1.Nodes.Count - 1].SelectedImageKey = "OutlinePlus";
                }
            }
            OutLine1.Visible = true;
        }

        /// <summary>
        /// Called to populate all contents of the tree control
        /// </summary>
        /// <param name="OutlineX">
        /// tree control containing list of records for a selected table
        /// </param>
        /// <param name="classData">
        /// formatted string containing result set to be used in the tree
        /// </param>
        private void DisplayClassList(TreeView OutlineX, string classData)
        {
            string itemNumber = string.Empty;
            string itemName = string.Empty;

            OutlineX.Visible = false;
            OutlineX.Nodes.Clear();

            // The first pair is the title built into the content, either the "All ..." text from
            // GetOutLineContent or the first status, and it becomes node "0". Its number part, if
            // any, is discarded.
            itemNumber = MBString.Str_Nxt_Stx(ref classData, "\t");
            itemName = MBString.Str_Nxt_Stx(ref classData, "\t"); // The first value is the firstItemDescription value and there is no recnum paired with it
            OutlineX.Nodes.Add("0", itemName);

            // The remaining pairs become "n - name" nodes keyed by their number. For statuses,
            // Open is node 1 and maps to "status = 1".
            while (classData.Length > 0)
            {
                itemNumber = MBString.Str_Nxt_Stx(ref classData, "\t");
                itemName = MBString.Str_Nxt_Stx(ref classData, "\t");
                OutlineX.Nodes.Add(itemNumber, itemNumber + " - " + itemName);
            }
            OutlineX.Visible = true;
        }

        /// <summary>
        /// Used to build the class lists which are the off-branches of the outline.
        /// </summary>
        /// <param name="fields">
        /// Identifies what fields were selected from the table
        /// </param>
        /// <returns>
        /// The field list used in populating the outline.
        /// </returns>
        private string GetClassList(string query, ref string fields, string allTitleText)
        {
            // With no query the outline is hidden and an empty list is returned, which InitOutline
            // reads as nothing to show.
            if (String.IsNullOrEmpty(query))
            {
                splitContainer1.Panel1Collapsed = true;
                fields = string.Empty;
                return string.Empty;
            }

            // The result is tab-separated text: the optional title, then two fields per row, or
            // four for class trees.
            StringBuilder sbData = new StringBuilder();

            if (!String.IsNullOrEmpty(allTitleText))
            {
                sbData.Append(allTitleText);
            }

            // The shared database object is passed here, not a connection opened by the caller.
            RowData data = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, query);

            List<string> fieldData = data.GetFieldData();

            foreach (string record in fieldData)
            {
                // Fields 1 and 2 of each converted row are always appended. Class trees add fields
                // 3 and 4, which is the four-field layout that DisplayPartAssemblyTree and
                // AddChildren read.
                string[] fieldValues = MBString.ConvertToStringArray(record);
                sbData.Append(fieldValues[1]).Append('\t').Append(fieldValues[2]).Append('\t');
                if (!String.IsNullOrEmpty(isPartsOrAssemblies))
                {
                    sbData.Append(fieldValues[3]).Append('\t').Append(fieldValues[4]).Append('\t');
                }
            }
            return sbData.ToString();
        }

        /// <summary>
        /// Settings are saved on every close, whether or not a value was chosen.
        /// </summary>
        private void Lookup_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            Sav_Wnd_Dft();

            // PckLst is reset, so the next lookup starts in single-select mode unless its caller
            // sets it again.
            GlobalConstants.PckLst = 0;
        }

        /// <summary>
        /// Runs a query and shows the result. It records the last job and phase queries, keeps the
        /// column widths when the field list is unchanged, adds the saved sort, adds the inactive
        /// filter or the schedl inactive-job filter, loads the grid, puts the widths back and
        /// recomputes the data and inactive column indexes.
        /// </summary>
        private void Mak_Rcd_Set(string query)
        {
            Dictionary<string, int> columnWidth = new Dictionary<string, int>();

            Cursor.Current = Cursors.WaitCursor;

            // save last queries
            if (cmbCostCodeViews.SelectedIndex == 1 && string.IsNullOrEmpty(limitsYear))
            {
                // lastQueryWithJobLimits and lastQueryWithPhaseLimits are saved here before the
                // order and inactive clauses are added.
                lastQueryWithJobLimits = query;
            }
            else if (cmbCostCodeViews.SelectedIndex == 2)
            {
                lastQueryWithPhaseLimits = query;
            }

            // keep the current column widths when the field list has not changed
            if (IsFieldListSame(currentQuery, originalQuery))
            {
                // Widths are kept only for columns tagged with a 13-character table.field, so that
                // a reload does not reset widths the user adjusted.
                for (int columnIndex = 0; columnIndex < dataGridView1.Columns.Count; columnIndex++)
                {
                    if (dataGridView1.Columns[columnIndex].Tag != null && dataGridView1.Columns[columnIndex].Tag.ToString().Length == 13)
                    {
                        if (!columnWidth.ContainsKey(dataGridView1.Columns[columnIndex].Tag.ToString()))
                        {
                            columnWidth.Add(dataGridView1.Columns[columnIndex].Tag.ToString(),
                                dataGridView1.Columns[columnIndex].Width);
                        }
                    }
                }
            }
            
            // The order by goes on before the inactive filter, so the filter code below has to put
            // its condition ahead of the existing order clause.
            query = AddOrderToQuery(query);

            // When WndSch is set, only the in-memory filter is applied. The query, currentQuery
            // and the grid stay as they are.
            if (!string.IsNullOrEmpty(WndSch))
            {
                DisplaySubSet(WndSch);
            }
            else
            {
                // currentQuery is saved before the inactive filter is added, so it never contains
                // that condition.
                currentQuery = query;
                // The inactive filter applies only while inactive records are hidden. Showing them
                // runs the query without it.
                if (tableHasInactiveColumn)
                {
                    if (!Mnu_ShowInactive.Checked)
                    {
                        string newQuery = string.Empty;
                        string where = string.Empty;
                        string insert = string.Empty;

                        // Both keywords are found ignoring case, so that the condition can be
                        // placed inside the where clause and before the order by.
                        int firstKeyWord = query.IndexOf(" where ", StringComparison.OrdinalIgnoreCase);
                        int secondKeyWord = query.IndexOf(" order by ", StringComparison.OrdinalIgnoreCase);

                        if (firstKeyWord > -1)
                        {
                            if (secondKeyWord > -1)
                            {
                                insert = query.Substring(secondKeyWord);
                                int whereLength = secondKeyWord - firstKeyWord;
                                where = query.Substring(firstKeyWord, whereLength);
                                // For "select ... where x=1 order by a" with a numeric flag, the
                                // result is "... where x=1 And actrec.inactv = 0 order by a". A
                                // "Y" flag uses "!= 'Y'" instead.
                                if (inactiveFieldType == "N")
                                {
                                    where = where + " And " + inactiveColumnField + " = 0";
                                }
                                else if (inactiveFieldType == "Y")
                                {
                                    where = where + " And " + inactiveColumnField + " != 'Y'";
                                }
                            }
                            else
                            {
                                if (inactiveFieldType == "N")
                                {
                                    where = query.Substring(firstKeyWord) + " And " + inactiveColumnField + " = 0";
                                }
                                else if (inactiveFieldType == "Y")
                                {
                                    where = query.Substring(firstKeyWord) + " And " + inactiveColumnField + " != 'Y'";
                                }
                            }

                            // The part before " where " is kept, then the extended where clause,
                            // then the order clause.
                            newQuery = query.Substring(0, firstKeyWord) + where + insert;
                        }
                        else
                        {
                            // With no where clause, a new " Where " condition is put between the
                            // select part and the order clause.
                            if (inactiveFieldType == "N")
                            {
                                where = " Where " + inactiveColumnField + " = 0";
                            }
                            else if (inactiveFieldType == "Y")
                            {
                                where = " Where " + inactiveColumnField + " != 'Y'";
                            }
                            // The order clause is split off first so that the new where clause
                            // goes ahead of it.
                            if (secondKeyWord > -1)
                            {
                                insert = query.Substring(secondKeyWord);
                                query = query.Substring(0, secondKeyWord);
                            }
                            newQuery = query + where + insert;
                        }
                        query = newQuery;
                    }
                }
                else if (callingDataField == @"schedl.recnum" && isJobAndPhaseBasedLookup)
                {
                    // In the job-and-phase schedule lookup, inactive jobs are hidden through the
                    // alias of the actrec join added by AddRelatedFieldDescriptionsToQuery.
                    string newQuery = string.Empty;
                    string where = string.Empty;
                    string insert = string.Empty;

                    // The placement matches the inactive-column case above, but the condition
                    // tests jobTableAlias.inactv = 0.
                    int firstKeyWord = query.IndexOf(" where ", StringComparison.OrdinalIgnoreCase);
                    int secondKeyWord = query.IndexOf(" order by ", StringComparison.OrdinalIgnoreCase);

                    if (firstKeyWord > -1)
                    {
                        if (secondKeyWord > -1)
                        {
                            insert = query.Substring(secondKeyWord);
                            int whereLength = secondKeyWord - firstKeyWord;
                            where = query.Substring(firstKeyWord, whereLength);
                            where = where + " And " + jobTableAlias + ".inactv = 0";
                        }
                        else
                        {
                            where = query.Substring(firstKeyWord) + " And " + jobTableAlias + ".inactv = 0";
                        }

                        newQuery = query.Substring(0, firstKeyWord) + where + insert;
                    }
                    else
                    {
                        where = " Where " + jobTableAlias + ".inactv = 0";
                        if (secondKeyWord > -1)
                        {
                            insert = query.Substring(secondKeyWord);
                            query = query.Substring(0, secondKeyWord);
                        }
                        newQuery = query + where + insert;
                    }
                    query = newQuery;
                }

                // DisplayFullRecordSet replaces the grid columns, so the widths saved above are
                // put back afterwards.
                DisplayFullRecordSet(query);
            }

            // The saved widths are matched by Tag, so moved columns keep their width. A newly
            // shown inactive column gets a default width of 60 scaled by the DPI factor.
            if (columnWidth.Count > 0)
            {
                for (int columnIndex = 0; columnIndex < dataGridView1.Columns.Count; columnIndex++)
                {
                    if (dataGridView1.Columns[columnIndex].Tag != null && dataGridView1.Columns[columnIndex].Tag.ToString().Length == 13)
                    {
                        int widthFromLast = 0;
                        if (columnWidth.TryGetValue(dataGridView1.Columns[columnIndex].Tag.ToString(), out widthFromLast))
                        {
                            dataGridView1.Columns[columnIndex].Width = widthFromLast;
                        }
                        else
                        {
                            // Only columns with no saved width are considered here, and only the
                            // inactive column gets a default.
                            if (dataGridView1.Columns[columnIndex].Tag.ToString().EndsWith(".inactv"))
                            {
                                dataGridView1.Columns[columnIndex].Width = (int)(60 * GlobalConstants.dpiFactor);
                            }
                        }
                    }
                }
            }

            // Both indexes have to be recomputed after every load, because column positions change
            // with the field list and the inactive column.
            dataColumnIndex = GetDataColumnIndex();
            inactiveColumnIndex = GetInactiveDataColumnIndex();
            
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Compares the text before " from " in both queries. Only an identical select part counts,
        /// and either string being empty counts as different.
        /// </summary>
        private bool IsFieldListSame(string currentQuery, string originalQuery)
        {
            if (string.IsNullOrEmpty(currentQuery) || string.IsNullOrEmpty(originalQuery))
            {
                return false;
            }

            // This expects " from " in both queries in lowercase.
            string lastFieldList = currentQuery.Substring(0, currentQuery.IndexOf(@" from "));
            string originlFieldList = originalQuery.Substring(0, originalQuery.IndexOf(@" from "));

            return (lastFieldList == originlFieldList);
        }

        /// <summary>
        /// Adds " order by field ASC" or " DESC" from the saved sort column and direction, unless
        /// the query already has an order by. Nothing is added when the column is not a plain
        /// 13-character table.field.
        /// </summary>
        private string AddOrderToQuery(string query)
        {
            // An order by added earlier, or one that came with a limit query, is left as it is.
            if (!query.ToLower().Contains(" order by "))
            {
                string fieldList = GetFieldListFromQuery(query);
                // sortingColumn is used as a position in the query's field list. A description
                // field at that position is too short, so no order is added.
                string sortField = GetSortColumnField(fieldList, sortingColumn);
                if (!string.IsNullOrEmpty(sortField))
                {
                    query = query + " order by " + sortField;
                    if (sortDirection == "<")
                    {
                        query += " DESC";
                    }
                    else
                    {
                        query += " ASC";
                    }
                }
            }
            
            return query;
        }

        /// <summary>
        /// Returns the text between "select " and " from " in lowercase, for example
        /// "actrec.recnum,actrec.jobnme".
        /// </summary>
        private string GetFieldListFromQuery(string query)
        {
            query = query.ToLower();
            // Adding 7 skips "select " itself.
            int startIndex = query.IndexOf("select ") + 7;
            int endIndex = query.IndexOf(" from ");
            return query.Substring(startIndex, (endIndex - startIndex));
        }

        /// <summary>
        /// Takes field number sortingColumn + 1 of the comma list and accepts it only if it has the
        /// 13-character table.field form. Description fields such as "A.jobnme" are rejected.
        /// </summary>
        private string GetSortColumnField(string fields, int sortingColumn)
        {
            // The field is asked for by a position that starts at 1, hence the + 1.
            string sortColumnField = MBString.Str_Mid_Str(sortingColumn + 1, fields, @",").Trim();
            if (sortColumnField.Length == 13)
            {
                return sortColumnField;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the remembered sort field only if it is a full table.field and appears in the
        /// given field list. Otherwise it returns an empty string.
        /// </summary>
        private string GetSortColumnField(string fields)
        {
            if (sortingColumnTableDotField.Length == 13 && fields.Contains(sortingColumnTableDotField))
            {
                return sortingColumnTableDotField;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the first grid column's Tag as the sort field when no other sort field can be
        /// matched.
        /// </summary>
        private void SetSortColumnTableDotFieldToFirstColumn()
        {
            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                if (column.Tag != null && column.Index == 0)
                {
                    sortingColumnTableDotField = column.Tag.ToString();
                }
            }
        }

        // ******************* Event Handlers *******************

        public void Mnu_PickAll_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Return all of the rows in the grid
            if (dataGridView1.Rows.Count > 0)
            {
                // Every grid row's data column value is joined with commas onto DlgTxt, for
                // example "12,15,40". Load cleared DlgTxt, so the result holds only these values.
                string delimiter = string.Empty;
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    // The rows in the grid's current view are the ones included, so a type-ahead
                    // filter limits what is inserted.
                    GlobalConstants.DlgTxt = GlobalConstants.DlgTxt + delimiter + row.Cells[dataColumnIndex].Value.ToString();
                    delimiter = @",";
                }
                this.Close();
            }
            else
            {
                MBMessageBox.mbMsgBox("No items selected", (int)Microsoft.VisualBasic.MsgBoxStyle.OkOnly + (int)Microsoft.VisualBasic.MsgBoxStyle.Information, string.Empty);
            }
        }


        /// <summary>
        /// Returns the picked values. pickList ",12,15," loses its outer commas and becomes
        /// "12,15".
        /// </summary>
        public void Mnu_Pick_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (pickList.Length > 0)
            {
                // A non-empty pickList always starts and ends with a comma, so one character is
                // cut from each end.
                GlobalConstants.DlgTxt = pickList.Substring(1, pickList.Length - 2);
                this.Close();
            }
            else
            {
                MBMessageBox.mbMsgBox("No items selected", MBMessageBox.mbOKOnly + MBMessageBox.mbInformation, string.Empty);
            }
        }

        /// <summary>
        /// Collapsing a node selects it again, so the grid filters to that class. In class trees a
        /// minus image turns back into a plus.
        /// </summary>
        private void OutLine1_AfterCollapse(System.Object eventSender, System.Windows.Forms.TreeViewEventArgs eventArgs)
        {
            TreeNode newNode = eventArgs.Node;
            // AfterSelect is called directly with a new event argument, because collapsing does
            // not always change the selection.
            OutLine1_AfterSelect(OutLine1, new TreeViewEventArgs(newNode));
            if (!String.IsNullOrEmpty(isPartsOrAssemblies))
            {
                if (newNode.ImageKey == "OutlineMinus")
                {
                    newNode.ImageKey = "OutlinePlus";
                    newNode.SelectedImageKey = "OutlinePlus";
                }
            }
        }

        /// <summary>
        /// Expanding a class node whose image is a plus turns it into a minus.
        /// </summary>
        private void OutLine1_AfterExpand(System.Object eventSender, System.Windows.Forms.TreeViewEventArgs eventArgs)
        {
            // Expand to show one level of items
            if (!String.IsNullOrEmpty(isPartsOrAssemblies) && eventArgs.Node.ImageKey == "OutlinePlus")
            {
                // The minus image also stops the Right key from loading the children again while
                // the node is open.
                eventArgs.Node.ImageKey = "OutlineMinus";
                eventArgs.Node.SelectedImageKey = "OutlineMinus";
            }
        }

        /// <summary>
        /// Records the selection and its text as the class title. It queries only when the outline
        /// is visible and the window is not opening on a preset search or record.
        /// </summary>
        private void OutLine1_AfterSelect(System.Object eventSender, System.Windows.Forms.TreeViewEventArgs eventArgs)
        {
            // killSelect skips the intermediate nodes while a saved path is restored.
            if (killSelect == false)
            {
                lblClassTitle.Text = OutLine1.SelectedNode.Text;
                prevNode = eventArgs.Node;
                // During a preset opening the selection is only recorded. Lookup_Shown then runs
                // the preset query itself.
                if (OutLine1.Visible && loadWithQueryOrRecord == false)
                {
                    DoAfterSelect();
                }
            }
        }
      

        /// <summary>
        /// Reapplies the filters after an outline selection. It starts from the query of the
        /// current view, adds the outline criteria, then runs the query with or without the
        /// inactive column and restores the sort. While the form is loading it only keeps the
        /// criteria.
        /// </summary>
        private void DoAfterSelect()
        {
            // GetOutlineCriteria also clears Text1 when a numbered node is selected, so the typed
            // filter does not outlive a class change.
            string tempOutlineCriteria = GetOutlineCriteria();
            
            // During Load the criteria are kept in outlineCriteria, and Shown adds them to the
            // first query.
            if (isFormLoading == false)
            {
                string modifiedQuery = originalQuery;

                // Index 1 can stand for several views depending on which items
                // ConfigureCostCodeView left, so the first existing limit query is taken in the
                // order job, phase, subcontract, PO, year.
                switch (cmbCostCodeViews.SelectedIndex)
                {
                    case 1:
                        // With no limit queries at all, the view falls back to originalQuery.
                        if (!string.IsNullOrEmpty(queryWithJobLimits))
                        {
                            modifiedQuery = queryWithJobLimits;
                        }
                        else if (!string.IsNullOrEmpty(queryWithPhaseLimits))
                        {
                            modifiedQuery = queryWithPhaseLimits;
                        }
                        else if (!string.IsNullOrEmpty(queryWithSubcontractLimits))
                        {
                            modifiedQuery = queryWithSubcontractLimits;
                        }
                        else if (!string.IsNullOrEmpty(queryWithPOLimits))
                        {
                            modifiedQuery = queryWithPOLimits;
                        }
                        else if (!string.IsNullOrEmpty(queryWithYearLimits))
                        {
                            modifiedQuery = queryWithYearLimits;
                        }
                        break;
                    case 2:
                        if (!string.IsNullOrEmpty(queryWithPhaseLimits))
                        {
                            modifiedQuery = queryWithPhaseLimits;
                        }
                        break;
                    case 3:
                        if (!string.IsNullOrEmpty(queryWithSubcontractLimits))
                        {
                            // A combination of PO and SC limits can be sent in
                            modifiedQuery = queryWithSubcontractLimits;
                        }
                        else if (!string.IsNullOrEmpty(queryWithPOLimits))
                        {
                            modifiedQuery = queryWithPOLimits;
                        }
                        break;
                }

                // ModifyQuery returns a fragment, which is appended to the chosen query.
                if (!string.IsNullOrEmpty(tempOutlineCriteria))
                {
                    modifiedQuery += ModifyQuery(modifiedQuery, tempOutlineCriteria);
                }

                // IncludeInactiveInQuery adds the inactv column and runs the query. Mak_Rcd_Set
                // runs it as it is.
                if (Mnu_ShowInactive.Checked)
                {
                    IncludeInactiveInQuery(modifiedQuery);
                }
                else
                {
                    Mak_Rcd_Set(modifiedQuery);
                }
                // The sort is applied again by table.field, because the new columns may sit at
                // different positions.
                SetSortColumnByFieldName();
                // The picked rows are painted again only when something has been picked.
                if (pickList.Length > 0)
                {
                    HighlightSelectedRows();
                }
            }
            else
            {
                // Only the criteria are kept. The query itself runs in Lookup_Shown.
                outlineCriteria = tempOutlineCriteria;
            }

            // The selection made by binding is cleared, so no row looks picked or chosen.
            dataGridView1.ClearSelection();
        }

        /// <summary>
        /// Converts the selected outline node into a condition on the table's class or status
        /// field, for example "status = 3" or "prtcls = 12". It returns an empty string when the
        /// outline is hidden or the node number is 0 (the "All" node).
        /// </summary>
        private string GetOutlineCriteria()
        {
            // A hidden outline means the table has no class or status list.
            if (!OutLine1.Visible)
            {
                return string.Empty;
            }

            string tempOutlineCriteria = string.Empty;

            // The node text starts with its number, "12 - Beams", so the numeric value of the text
            // is the record or status number.
            decimal nodeTextValue = MBString.Str_Num_Val(prevNode.Text);
            // Numbers of 0 or below give no criteria. That is what the "All" nodes produce.
            if (nodeTextValue > 0)
            {
                switch (GlobalConstants.WndTbl.ToLower())
                {
                    case "tkfprt":
                        tempOutlineCriteria = "prtcls = " + nodeTextValue.ToString();
                        break;
                    case "actpay":
                        tempOutlineCriteria = "vndtyp = " + nodeTextValue.ToString();
                        break;
                    case "assemb":
                        tempOutlineCriteria = "asmcls = " + nodeTextValue.ToString();
                        break;
                    case "cstcde":
                        tempOutlineCriteria = "divnum = " + nodeTextValue.ToString();
                        break;
                    case "reccln":
                        tempOutlineCriteria = "clntyp = " + nodeTextValue.ToString();
                        break;
                    case "actrec":
                    case "untbll":
                    case "acrinv":
                    case "lgrtrn":
                    case "employ":
                    case "acpinv":
                    case "eqpmnt":
                    case "srvinv":
                    case "invalc":
                    case "aiafrm":
                    case "lonfrm":
                    case "payrec":
                    case "prmchg":
                    case "pchord":
                    case "subcon":
                        tempOutlineCriteria = "status = " + nodeTextValue.ToString();
                        break;
                    case "lgract":
                        tempOutlineCriteria = Props.ACTTYP + " = " + nodeTextValue.ToString();
                        break;
                }
                // Choosing a class clears the type-ahead text.
                Text1.Text = "";
            }

            return tempOutlineCriteria;
        }

        /// <summary>
        /// Sorts the grid by the column at position sortingColumn, in the saved direction. It does
        /// nothing when the grid has no columns or the saved index is out of range.
        /// </summary>
        private void SetSortColumn()
        {
            // set the sort column to the first column if there are no user defaults
            if (dataGridView1.Columns.Count == 0 || sortingColumn >= dataGridView1.Columns.Count)
            {
                return;
            }
            
            // used to set sort direction downward otherwise its upward
            if ((sortDirection == ">") || (sortDirection == string.Empty))
            {
                // Both ">" and an empty direction sort ascending.
                dataGridView1.Sort(dataGridView1.Columns[sortingColumn], ListSortDirection.Ascending);
            }
            else if (sortDirection == "<")
            {
                dataGridView1.Sort(dataGridView1.Columns[sortingColumn], ListSortDirection.Descending);
            }
        }

        /// <summary>
        /// Sorts by the column whose Tag equals sortingColumnTableDotField, so the sort follows the
        /// field when columns are added, hidden or reordered. It falls back to the first column and
        /// records that choice.
        /// </summary>
        private void SetSortColumnByFieldName()
        {
            int displayColumn = -1;
            // Only a full 13-character table.field is looked up. Shorter values go straight to the
            // fallback.
            if (sortingColumnTableDotField.Length == 13)
            {
                foreach (DataGridViewColumn column in dataGridView1.Columns)
                {
                    if (column.Tag != null && column.Tag.ToString() == sortingColumnTableDotField)
                    {
                        displayColumn = column.Index;
                        break;
                    }
                }
            }

            // set the sort column to the first column if there are no user defaults
            if (displayColumn == -1)
            {
                // The first column becomes the sort column, and its Tag is saved so later calls
                // find it by name.
                displayColumn = 0;
                SetSortColumnTableDotFieldToFirstColumn();
            }

            // The column count is checked here because an empty grid still reaches the fallback.
            if (dataGridView1.Columns.Count == 0 || displayColumn >= dataGridView1.Columns.Count)
            {
                return;
            }

            // used to set sort direction downward otherwise its upward
            if ((sortDirection == ">") || (sortDirection == string.Empty))
            {
                dataGridView1.Sort(dataGridView1.Columns[displayColumn], ListSortDirection.Ascending);
            }
            else if (sortDirection == "<")
            {
                dataGridView1.Sort(dataGridView1.Columns[displayColumn], ListSortDirection.Descending);
            }
        }

        /// <summary>
        /// Paints the rows whose data column value is in pickList with red text on white, so that
        /// the picks stay visible after a reload or filter.
        /// </summary>
        private void HighlightSelectedRows()
        {
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                // The value is wrapped in commas so that only whole values match in the
                // comma-delimited list.
                if (pickList.Contains(@"," + row.Cells[dataColumnIndex].Value.ToString() + @","))
                {
                    row.DefaultCellStyle.BackColor = Color.White;
                    row.DefaultCellStyle.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Runs the first query once the window is visible and lays out the outline to line up with
        /// the grid. It is also where the saved widths and sort field are finally applied, since
        /// only now do the grid columns exist.
        /// </summary>
        private void Lookup_Shown(System.Object sender, System.EventArgs e)
        {
            // The title is recomputed for the current width.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            // in SHOWPICKLIST mode this button is hidden so we should remove not hide it
            if (!Mnu_PickAll.Available)
            {
                // When Insert All is unavailable, its button is unhooked and removed. This runs in
                // Shown, after the toolbar has its final set of buttons.
                if (mbToolBar1.toolStrip_CommandButtons.Items.ContainsKey("btnInsertAll"))
                {
                    mbToolBar1.toolStrip_CommandButtons.Items["btnInsertAll"].Click -= Btn_Cmd_Click;
                    mbToolBar1.RemoveCommandButton("btnInsertAll", false);
                }
            }

            // need to adjust the minimum width so that all buttons+where we want form items to go don't interfere with the view
            MinimumSize = new Size(mbToolBar1.toolStrip_DataControl.Width + mbToolBar1.toolStrip_CommandButtons.Width + (int)(48 * GlobalConstants.dpiFactor), MinimumSize.Height);
            // The minimum width covers both toolbar strips plus a margin, and also the cost code
            // panel when it is visible.
            if (pnlCostCodeViews.Visible)
            {
                MinimumSize = new Size(MinimumSize.Width + pnlCostCodeViews.Width, this.MinimumSize.Height);
            }

            // The outline criteria saved during Load are added only if the base query has no where
            // clause.
            string queryToUse = originalQuery;

            // When the base query already filters, the outline selection is not applied. It is
            // hidden, and the class title cleared, so it does not look applied.
            if (!string.IsNullOrEmpty(outlineCriteria))
            {
                if (!queryToUse.Contains(" where "))
                {
                    queryToUse = queryToUse + ModifyQuery(originalQuery, outlineCriteria);
                }
                else
                {
                    // HideSelection stops the selected node from being highlighted while the
                    // outline does not have focus.
                    OutLine1.HideSelection = true;
                    lblClassTitle.Text = string.Empty;
                }
            }

            // An empty grid means nothing has run yet. A view or outline handler that already
            // loaded data is not repeated.
            if (dataGridView1.Columns.Count == 0)
            {
                // A limit query takes priority over the base query: subcontract, then PO, then
                // phase, then year. This matches the initial selection made by
                // ConfigureCostCodeView.
                if (!string.IsNullOrEmpty(queryWithPhaseLimits) || !string.IsNullOrEmpty(queryWithSubcontractLimits) || !string.IsNullOrEmpty(queryWithPOLimits) || !string.IsNullOrEmpty(queryWithYearLimits))
                {
                    if (!string.IsNullOrEmpty(queryWithSubcontractLimits))
                    {
                        Mak_Rcd_Set(queryWithSubcontractLimits);
                        // prevNode is cleared and the root node selected. Selecting fires
                        // AfterSelect, which sets prevNode again, and the check below then applies
                        // the outline filter to the limited view.
                        prevNode = null;
                        OutLine1.SelectedNode = OutLine1.Nodes[0];
                    }
                    else if (!string.IsNullOrEmpty(queryWithPOLimits))
                    {
                        Mak_Rcd_Set(queryWithPOLimits);
                        prevNode = null;
                        OutLine1.SelectedNode = OutLine1.Nodes[0];
                    }
                    else if (!string.IsNullOrEmpty(queryWithPhaseLimits))
                    {
                        Mak_Rcd_Set(queryWithPhaseLimits);
                    }
                    else if (!string.IsNullOrEmpty(queryWithYearLimits))
                    {
                        Mak_Rcd_Set(queryWithYearLimits);
                    }

                    // When a node is selected, DoAfterSelect rebuilds from the chosen view with
                    // the outline criteria, replacing the unfiltered query just run.
                    if (prevNode != null)
                    {
                        OutLine1.SelectedNode = prevNode;
                        DoAfterSelect();
                    }
                }
                else
                {
                    Mak_Rcd_Set(queryToUse);
                }
            }

            // An F4 search that finds nothing is run again without its where clause.
            // RemoveF4SearchCriteria drops everything from the first " where ", so the filters and
            // order added in Load go as well.
            if (isF4Search && dataGridView1.Rows.Count == 0 && !splitContainer1.Panel1Collapsed)
            {
                // when F4 is opened on an explicit search term, and it finds no results, try again without the explicit search term
                Mak_Rcd_Set(RemoveF4SearchCriteria(queryToUse));
            }

            if (!splitContainer1.Panel1Collapsed)
            {
                // The outline starts below the grid's header height and takes the grid's row
                // height, so its nodes line up with the grid rows.
                OutLine1.Top = dataGridView1.ColumnHeadersHeight;
                OutLine1.Height = splitContainer1.Panel1.Height - OutLine1.Top + 1;
                if (dataGridView1.Rows.Count > 0)
                {
                    OutLine1.ItemHeight = dataGridView1.Rows[0].Height;
                }
            }

            // used to identify the data column and the related table/recnum fields
            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                // The saved sort index is tied to its column's Tag here, so later sorting works by
                // field name.
                if (column.Index == sortingColumn && column.Tag != null)
                {
                    sortingColumnTableDotField = column.Tag.ToString();
                }
            }

            // The saved widths are applied now that the columns exist. InitGrid also applies the
            // saved sort.
            InitGrid(userFieldList);
            // DoEvents lets the pending layout and paint messages run before the grid takes focus.
            Application.DoEvents();

            FormManager.Frm_Set_Fcs(dataGridView1);
            // From now on, outline selections query immediately.
            loadWithQueryOrRecord = false;
        }

        /// <summary>
        /// Returns the query up to the first " where ". For "select a from t where x like 'b%'
        /// order by a" this is "select a from t".
        /// </summary>
        private string RemoveF4SearchCriteria(string query)
        {
            int sortCriteria = query.ToLower().IndexOf(" where ");
            return query.Substring(0, sortCriteria);
        }

        /// <summary>
        /// Restores a saved outline path such as "3|12|". The top-level node whose trimmed text
        /// starts with "3 " is found and its children are searched for the next numbers. With no
        /// saved path, the root is selected (for employ, the second node).
        /// </summary>
        private void SetOutlineToDefault(string outlineDefault)
        {
            if (outlineDefault.Length > 0 && outlineDefault.ToUpper() != "NONE")
            {
                // add a space on the end of the selected node (num part) so that the value we compare
                // with will not match both 11 and 117 as examples for assemblies
                string selectedRecordNoString = MBString.Str_Nxt_Stx(ref outlineDefault, "|") + " ";
                
                // For employ, a saved top-level 0 is replaced by 1, the same node the no-path
                // branch selects.
                if (GlobalConstants.WndTbl.ToLower() == "employ" && selectedRecordNoString.Trim() == "0")
                {
                    selectedRecordNoString = "1 ";
                }

                // setting the outline to the default - be sure and hit all levels of the outline
                for (int treeNodeCount = 0; treeNodeCount < OutLine1.Nodes.Count; treeNodeCount++)
                {
                    // The trailing space added above stops "11 " from matching "117 - ...".
                    if (OutLine1.Nodes[treeNodeCount].Text.Trim().StartsWith(selectedRecordNoString))
                    {
                        SetOutlineToDefault(ref outlineDefault, OutLine1.Nodes[treeNodeCount]);
                        break;
                    }
                }
            }
            else
            {
                // Selecting the default node fires AfterSelect, and during the load that only
                // stores the outline criteria.
                if (OutLine1.Nodes.Count > 0)
                {
                    if (GlobalConstants.WndTbl.ToLower() == "employ")
                    {
                        OutLine1.SelectedNode = OutLine1.Nodes[1];
                    }
                    else
                    {
                        OutLine1.SelectedNode = OutLine1.Nodes[0];
                    }
                }
            }
            FormManager.Frm_Set_Fcs(dataGridView1);
        }

        /// <summary>
        /// Selects one level of the saved path and recurses into the child whose text starts with
        /// the next number. Each child match consumes the next number, and each number without a
        /// match is read and skipped.
        /// </summary>
        private void SetOutlineToDefault(ref string outlineDefault, TreeNode treeNode)
        {
            // killSelect is true while path numbers remain, so only the last level's selection
            // runs AfterSelect. For "3|12|", node 3 is selected with "12|" left and ignored, then
            // node 12 is selected with nothing left and handled.
            killSelect = outlineDefault.Length > 0;
            OutLine1.SelectedNode = treeNode;
            prevNode = treeNode;

            // A plus image marks a class whose children have not been loaded, so they are loaded
            // before the search continues.
            if (treeNode.ImageKey == "OutlinePlus")
            {
                PopulateSelectedNode();
                OutLine1.SelectedNode.Expand();
            }

            // Each pass takes the next number from the path. A match recurses, and the recursion
            // consumes the rest of the path.
            while (outlineDefault.Length > 0)
            {
                string selectedRecordNoString = MBString.Str_Nxt_Stx(ref outlineDefault, "|") + " ";

                // Children are matched on their raw text, unlike the top level, which is trimmed
                // first.
                for (int treeNodeCount = 0; treeNodeCount < treeNode.Nodes.Count; treeNodeCount ++)
                {
                    if (treeNode.Nodes[treeNodeCount].Text.StartsWith(selectedRecordNoString))
                    {
                        SetOutlineToDefault(ref outlineDefault, treeNode.Nodes[treeNodeCount]);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Entering the box selects its text, so typing replaces the previous search.
        /// </summary>
        private void Text1_Enter(System.Object sender, System.EventArgs e)
        {
            Text1.SelectAll();
        }

        /// <summary>
        /// Returns the first field in a tab-separated list whose related field is actrec.recnum.
        /// Six-character names are qualified with tableName for the property lookup, but the name
        /// is returned as it was given.
        /// </summary>
        private string GetFieldRelatedToJobNumber(string tableName, string fieldList)
        {
            string tableDotFieldName = string.Empty;
            MiddleMan.FldPrp fieldProps = new MiddleMan.FldPrp();

            while (fieldList.Length > 0)
            {
                string fieldName = MBString.Str_Nxt_Str(1, ref fieldList, "\t");
                string tableDotField = string.Empty;
                // A six-character entry is taken as a bare field name.
                if (fieldName.Length == 6)
                {
                    tableDotField = tableName + "." + fieldName;
                }
                else
                {
                    tableDotField = fieldName;
                }
                MiddleMan.Dbs_Get_Prp_New(ref tableDotField, ref fieldProps);
                // The comparison is in lowercase, so the case of the stored related field does not
                // matter.
                if (fieldProps.RelFld.ToLower() == "actrec.recnum")
                {
                    tableDotFieldName = fieldName;
                    break;
                }
            }

            return tableDotFieldName;
        }

        /// <summary>
        /// Closes with "SHOWPICKLIST" in DlgTxt in place of a selected value.
        /// </summary>
        private void SwitchToMultiSelect_Click(object sender, EventArgs e)
        {
            GlobalConstants.DlgTxt = "SHOWPICKLIST";
            this.Close();
        }

        /// <summary>
        /// Each change in the box filters the loaded rows. Clearing the box returns early, so the
        /// last filter stays until the next load.
        /// </summary>
        private void Text1_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Text1.Text))
            {
                return;
            }

            DisplaySubSet(string.Empty);
        }

        /// <summary>
        /// Escape closes the window with DlgTxt left as it was set.
        /// </summary>
        private void Lookup_KeyDown(object sender, KeyEventArgs e)
        {
            // close on esc
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Opens the column chooser with the current columns, without inactv, and rebuilds the grid
        /// with the fields chosen. The chooser also receives the data column field.
        /// </summary>
        private void mnu_SelectColumnsToShow_Click(object sender, EventArgs e)
        {
            string newFields = string.Empty;

            string fieldsToDisplay = GetCurrentColumns();
            // inactv is taken out so the chooser never offers it as an ordinary field.
            if (Mnu_ShowInactive.Checked)
            {
                fieldsToDisplay = fieldsToDisplay.Replace(inactiveColumnField + @",", "");
            }

            using (LookupColumns lookupColumns = new LookupColumns(GlobalConstants.WndTbl, fieldsToDisplay, dataColumnField))
            {
                lookupColumns.ShowDialog(this);
                newFields = lookupColumns.newFields;
            }

            if (!string.IsNullOrEmpty(newFields))
            {
                // If inactive records are shown, that view is switched off before the rebuild and
                // on again after it, so inactv is prepended again to the new field list.
                bool lookupFieldsChanged = Mnu_ShowInactive.Checked;
                if (lookupFieldsChanged)
                {
                    Mnu_ShowInactive.PerformClick();
                }
                PopulateGridWithNewColumns(newFields);
                if (lookupFieldsChanged)
                {
                    Mnu_ShowInactive.PerformClick();
                }
            }
        }

        /// <summary>
        /// Rebuilds originalQuery with a new select list while keeping everything from " from " on,
        /// adds the description joins again, rebuilds the current view's limit query, and then
        /// reloads or reapplies the filters.
        /// </summary>
        private void PopulateGridWithNewColumns(string selectedFields)
        {
            string modifiedQuery = string.Empty;
            // The tail from " from " keeps the table, joins and filters. The new list replaces
            // only the fields.
            originalQuery = @"select " + selectedFields + @" " + originalQuery.Substring(originalQuery.ToLower().IndexOf(@" from "));

            // The description columns and their tags are recomputed for the new fields.
            AddRelatedFieldDescriptionsToQuery(ref originalQuery);

            // The view is chosen by the combobox text, since the index of each view depends on
            // which items were removed.
            if (!ShowAll)
            {
                switch (cmbCostCodeViews.Text)
                {
                    case "Job":
                        // The job limits are created on first use. In a two-item list the phase
                        // limits stand in for them, otherwise they are read through
                        // DBFunctions.CreateCostCodeLimits for the job.
                        if (string.IsNullOrEmpty(limitsJob))
                        {
                            // Only two items means the list has no separate phase view, so the
                            // phase limits serve as the job limits.
                            if (cmbCostCodeViews.Items.Count == 2)
                            {
                                limitsJob = limitsPhase;
                            }
                            else
                            {
                                limitsJob = DBFunctions.CreateCostCodeLimits(jobValue.ToString(), true);
                            }
                        }
                        queryWithJobLimits = AddLimits(originalQuery, limitsJob);
                        modifiedQuery = this.queryWithJobLimits;
                        break;
                    case "Job and Phase":
                        queryWithPhaseLimits = AddLimits(originalQuery, limitsPhase);
                        queryWithPhaseLimits = ModifyLimitQuery(queryWithPhaseLimits);
                        modifiedQuery = this.queryWithPhaseLimits;
                        break;
                    case "Purchase Order":
                        queryWithPOLimits = AddLimits(originalQuery, limitsPO);
                        modifiedQuery = this.queryWithPOLimits;
                        break;
                    case "Subcontract":
                        queryWithSubcontractLimits = AddLimits(originalQuery, limitsSubcontract);
                        modifiedQuery = this.queryWithSubcontractLimits;
                        break;
                    // The year view appends its date condition to the rebuilt base query.
                    case "Current Year":
                        queryWithYearLimits = originalQuery + ModifyQuery(originalQuery, limitsYear);
                        modifiedQuery = queryWithYearLimits;
                        break;
                }
            }
            else
            {
                modifiedQuery = originalQuery;
            }

            // reapply the text1 filter if nobody has bothered to delete it
            if (!string.IsNullOrEmpty(Text1.Text))
            {
                // When Text1 has text, only the in-memory filter on the loaded rows is reapplied.
                DisplaySubSet(string.Empty);
            }
            else
            {
                // Otherwise the outline criteria are added to the view's query before it runs.
                string criterial = GetOutlineCriteria();
                if (!string.IsNullOrEmpty(criterial))
                {
                    modifiedQuery += ModifyQuery(modifiedQuery, criterial);
                }
                if (Mnu_ShowInactive.Checked)
                {
                    IncludeInactiveInQuery(modifiedQuery);
                }
                else
                {
                    Mak_Rcd_Set(modifiedQuery);
                }
            }

            // The sort is restored by field name on the new column layout.
            SetSortColumnByFieldName();
        }

        /// <summary>
        /// Moves the where clause of a phase-limit query onto originalQuery. With base "select a
        /// from t where x=1" and limits " where cstcde.recnum in (5)", the result is "select a from
        /// t where x=1 and cstcde.recnum in (5)".
        /// </summary>
        private string ModifyLimitQuery(string queryLimits)
        {
            string modifiedLimits = string.Empty;
            string where = string.Empty;

            // The where clause is found ignoring case, and everything after it is kept, including
            // any order clause.
            int firstKeyWord = queryLimits.IndexOf(" where ", StringComparison.OrdinalIgnoreCase);

            if (firstKeyWord > -1)
            {
                where = queryLimits.Substring(firstKeyWord);
            }

            // A base query without its own where clause takes the limit's where clause as it is.
            if (originalQuery.IndexOf(" where ", StringComparison.OrdinalIgnoreCase) == -1)
            {
                modifiedLimits = originalQuery + where;
            }
            else
            {
                // Substring(7) removes " where " so the condition can be joined with " and ".
                modifiedLimits = originalQuery + " and " + where.Substring(7);
            }

            return modifiedLimits;
        }

        /// <summary>
        /// Lists the columns tagged with a field of WndTbl in display order, each followed by a
        /// comma, for example "actrec.recnum,actrec.jobnme,". Description columns and duplicates
        /// are left out.
        /// </summary>
        private string GetCurrentColumns()
        {
            string currentColumns = string.Empty;

            string[] currentFields = new string[dataGridView1.Columns.Count];

            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                // Description columns are tagged with another table's field, so the prefix test
                // drops them.
                if (column.Tag != null && column.Tag.ToString().StartsWith(GlobalConstants.WndTbl))
                {
                    currentFields[column.DisplayIndex] = column.Tag.ToString();
                }
            }

            // The array is walked by display index, so the result follows the order the user sees.
            for (int columnCount = 0; columnCount < currentFields.Length; columnCount++)
            {
                if (currentFields[columnCount] != null && !currentColumns.Contains(currentFields[columnCount]))
                {
                    currentColumns = currentColumns + currentFields[columnCount] + @",";
                }
            }
            return currentColumns;
        }

        /// <summary>
        /// Home and End move to the first or last row in the current column. Return returns the row
        /// in single-select mode or toggles it in pick-list mode.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Home)
            {
                dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[dataGridView1.CurrentCell.ColumnIndex];
                dataGridView1.FirstDisplayedScrollingRowIndex = 0;
                e.Handled = true;
            }
            if (e.KeyCode == Keys.End)
            {
                dataGridView1.CurrentCell = dataGridView1.Rows[dataGridView1.Rows.Count - 1].Cells[dataGridView1.CurrentCell.ColumnIndex];
                dataGridView1.FirstDisplayedScrollingRowIndex = dataGridView1.Rows.Count - 1;
                e.Handled = true;
            }
            // Return does not set Handled, so the key also goes on to the grid's own processing.
            if (e.KeyCode == Keys.Return)
            {
                if (!isPickListMode)
                {
                    PassBackSelectedValue();
                }
                else
                {
                    ManagePickListData(dataGridView1.CurrentRow.Index);
                }
            }
        }

        /// <summary>
        /// A printable character typed on the grid moves to Text1 and starts a new search with that
        /// character. Backspace removes the last character there instead.
        /// </summary>
        private void dataGridView1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The range '!' to '~' covers the printable ASCII characters except the space.
            if (e.KeyChar >= '!' && e.KeyChar <= '~')
            {
                FormManager.Frm_Set_Fcs(Text1);
                Text1.Text = e.KeyChar.ToString();
                Text1.SelectionStart = Text1.Text.Length;
            }
            else if (e.KeyChar == 8)
            {
                // Math.Max keeps the length at zero or more, so backspace on empty text leaves it
                // empty.
                FormManager.Frm_Set_Fcs(Text1);
                Text1.Text = Text1.Text.Substring(0, Math.Max(0, Text1.Text.Length - 1));
                Text1.SelectionStart = Text1.Text.Length;
            }
        }

        /// <summary>
        /// A double-click on a header (row -1 at mouse down) is ignored. Otherwise it acts like
        /// Return.
        /// </summary>
        private void dataGridView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // mouseDownRow comes from the CellMouseDown just before, which is how a header
            // double-click is recognized.
            if (mouseDownRow == -1)
            {
                return;
            }

            if (!isPickListMode)
            {
                PassBackSelectedValue();
            }
            else
            {
                ManagePickListData(dataGridView1.CurrentRow.Index);
            }
        }

        /// <summary>
        /// Records the cell pressed. A right click opens the column menu, and a press on a header
        /// may begin a column reorder.
        /// </summary>
        private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            mouseDownRow = e.RowIndex;
            mouseDownColumn = e.ColumnIndex;

            // Hide Column is menu item 0. It is hidden for required columns, description columns
            // (header starting with "("), the inactive column, and when only one column remains.
            if (e.Button == MouseButtons.Right)
            {
                // Not allowing menu item selection on required columns
                if (dataGridView1.Columns.Count > 1 &&
                    !requiredColumns.Contains(dataGridView1.Columns[mouseDownColumn].Tag.ToString().ToLower()) &&
                    !dataGridView1.Columns[mouseDownColumn].HeaderText.StartsWith("(") && mouseDownColumn != inactiveColumnIndex)
                {
                    menuPoP.Items[0].Visible = true;
                }
                else
                {
                    menuPoP.Items[0].Visible = false;
                }
                menuPoP.Show(Control.MousePosition);
                return;
            }

            // Used to determine if a column was reordered in the data grid for a subsequent mouse up event
            if (mouseDownRow == -1)
            {
                // A press on a header may be the start of a column drag. The display index handler
                // and mouse up look at this flag.
                checkForColumnReorder = true;
            }
        }

        /// <summary>
        /// After a header drag, rebuilds originalQuery and currentQuery in the new display order so
        /// the query, saved settings and sort agree with the grid. In pick-list mode, a drag from
        /// one row to another toggles every row in between.
        /// </summary>
        private void dataGridView1_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // if a column was reordered by the user, adding the columns to the display query
            if (checkForColumnReorder && columnReordered && sortingColumnTableDotField.Length > 0)
            {
                // The array is indexed by display index, so the new order is read straight from
                // the columns.
                string[] currentFields = new string[dataGridView1.Columns.Count];

                foreach (DataGridViewColumn column in dataGridView1.Columns)
                {
                    // While inactive records are shown, the inactv column at index 0 is left out.
                    // It is prepended again below.
                    if (Mnu_ShowInactive.Checked && column.Index == 0)
                    {
                        continue;
                    }
                    if (column.Tag != null && column.Tag.ToString().StartsWith(GlobalConstants.WndTbl))
                    {
                        currentFields[column.DisplayIndex] = column.Tag.ToString();
                    }
                }

                string fieldResult = string.Empty;
                string delim = string.Empty;
                for (int columnCount = 0; columnCount < currentFields.Length; columnCount++)
                {
                    if (!string.IsNullOrEmpty(currentFields[columnCount]))
                    {
                        fieldResult = fieldResult + delim + currentFields[columnCount];
                        delim = @",";
                    }
                }

                // The text from " from" on is kept, so the joins and filters stay the same.
                string retainedLastPart = originalQuery.Substring(originalQuery.ToLower().IndexOf(@" from"));

                currentQuery = @"select " + fieldResult + retainedLastPart;
                originalQuery = currentQuery;

                // The description columns are added again so they sit next to their fields in the
                // new order.
                if (insertedColumnTags.Count > 0)
                {
                    AddRelatedFieldDescriptionsToQuery(ref originalQuery);
                }

                currentQuery = originalQuery;

                // The inactive query is rebuilt by prepending inactv to the reordered query after
                // its "select".
                if (Mnu_ShowInactive.Checked)
                {
                    string restOfLine = currentQuery.Trim().Substring(6);
                    currentQueryWithInactive = @"select " + inactiveColumnField + @"," + restOfLine;
                }

                SetSortColumnByFieldName();
            }

            checkForColumnReorder = false;
            columnReordered = false;

            // Drag selection applies only in pick-list mode, when the press and the release were
            // on different data rows.
            if (!isPickListMode || e.RowIndex == mouseDownRow || e.RowIndex == -1 || mouseDownRow == -1)
            {
                return;
            }

            // Both ends are included whichever way the drag went. Every row in the range is
            // toggled, so rows already picked are unpicked.
            if (e.RowIndex > mouseDownRow)
            {
                for (int rowIndex = mouseDownRow; rowIndex <= e.RowIndex; rowIndex++)
                {
                    ManagePickListData(rowIndex);
                }
            }
            else
            {
                for (int rowIndex = mouseDownRow; rowIndex >= e.RowIndex; rowIndex--)
                {
                    ManagePickListData(rowIndex);
                }
            }

            // The grid's own selection is cleared, so only the red pick styling shows which rows
            // are picked.
            foreach (DataGridViewCell cell in dataGridView1.SelectedCells)
            {
                cell.Selected = false;
            }
        }

        /// <summary>
        /// Puts the current row's value in DlgTxt and closes the window. For job-and-phase lookups
        /// it returns "job&lt;tab&gt;phase"; otherwise it returns the data column value. Nothing
        /// happens when there is no current row.
        /// </summary>
        private void PassBackSelectedValue()
        {
            if (dataGridView1.CurrentRow != null)
            {
                // Both named columns have to be present. Otherwise the plain data column value is
                // returned.
                if (isJobAndPhaseBasedLookup && dataGridView1.Columns.Contains(jobFieldName) && dataGridView1.Columns.Contains(phaseFieldName))
                {
                    GlobalConstants.DlgTxt = dataGridView1.CurrentRow.Cells[jobFieldName].Value.ToString() + "\t" + dataGridView1.CurrentRow.Cells[phaseFieldName].Value.ToString();
                }
                else
                {
                    GlobalConstants.DlgTxt = dataGridView1.CurrentRow.Cells[dataColumnIndex].Value.ToString();
                }
                this.Close();
            }
        }

        /// <summary>
        /// Toggles one row in or out of the pick list. A row counts as picked when its selection
        /// back color is red; picking adds ",value," to pickList, and unpicking replaces ",value,"
        /// with ",".
        /// </summary>
        private void ManagePickListData(int row)
        {
            if (row == -1)
            {
                return;
            }

            string rowValue = dataGridView1.Rows[row].Cells[dataColumnIndex].Value.ToString();

            // The red selection color is the pick flag, so these styles and pickList must change
            // together.
            if (dataGridView1.Rows[row].DefaultCellStyle.SelectionBackColor != Color.Red)
            {
                dataGridView1.Rows[row].DefaultCellStyle.SelectionBackColor = Color.Red;
                dataGridView1.Rows[row].DefaultCellStyle.SelectionForeColor = Color.White;
                dataGridView1.Rows[row].DefaultCellStyle.BackColor = Color.White;
                dataGridView1.Rows[row].DefaultCellStyle.ForeColor = Color.Red;

                // The first pick creates ",12,"; the next appends "15," to give ",12,15,".
                if (pickList.Length > 0)
                {
                    pickList = pickList + rowValue + @",";
                }
                else
                {
                    pickList = @"," + rowValue + @",";
                }
            }
            else
            {
                dataGridView1.Rows[row].DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
                dataGridView1.Rows[row].DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
                dataGridView1.Rows[row].DefaultCellStyle.BackColor = SystemColors.Window;
                dataGridView1.Rows[row].DefaultCellStyle.ForeColor = SystemColors.WindowText;

                // Unpicking 12 from ",12,15," gives ",15,", so the outer commas stay.
                pickList = pickList.Replace(@"," + rowValue + @",", @",");
            }
        }

        /// <summary>
        /// After the grid has sorted on a header click, the sort is recorded by index, table.field
        /// and direction for saving and for later reloads. The column is then widened to fit its
        /// header and scrolled so its sort glyph shows.
        /// </summary>
        private void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dataGridView1.SortedColumn == null)
            {
                return;
            }

            // Index is used, not DisplayIndex, so the value still matches the query's field
            // positions after the user moves columns.
            sortingColumn = dataGridView1.SortedColumn.Index; //.DisplayIndex could be changed by the user so they cannot use .DisplayIndex
            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                if (column.Index == sortingColumn && column.Tag != null)
                {
                    sortingColumnTableDotField = column.Tag.ToString();
                }
            }

            // used to set sort direction downward otherwise its upward
            if (dataGridView1.SortOrder == SortOrder.Ascending)
            {
                sortDirection = ">";
            }
            else
            {
                sortDirection = "<";
            }
            // used to auto-adjust the columns width but not less than default width, and able to manually adjust width by users
            dataGridView1.Columns[e.ColumnIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            // Autosizing to the header gives the width needed for the header text. Turning
            // autosize off afterwards lets the user resize the column by hand.
            int columnSizeWidth = dataGridView1.Columns[e.ColumnIndex].Width;
            dataGridView1.Columns[sortingColumn].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

            // if the sorted column is the first column, add the column sort or sort direction indicator to its width additionally
            DataGridViewColumn firstVisibleColumn = dataGridView1.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            // The first visible column gets 12 more pixels, scaled by DPI, for the sort glyph.
            if (firstVisibleColumn.Index == e.ColumnIndex)
            {
                columnSizeWidth += (int)(12 * GlobalConstants.dpiFactor);
            }

            // The column only ever grows here, so a width the user made wider is kept.
            if (dataGridView1.Columns[e.ColumnIndex].Width < columnSizeWidth)
            {
                dataGridView1.Columns[e.ColumnIndex].Width = columnSizeWidth;
            }

            // this part is to reserve space for the sort/sort direction indicator to be shown in column header
            while (dataGridView1.GetColumnDisplayRectangle(e.ColumnIndex, false).Width != dataGridView1.GetColumnDisplayRectangle(e.ColumnIndex, true).Width)
            {
                // The view scrolls right 5 pixels at a time until the whole column is visible. The
                // loop stops when the offset stops changing at the end of the scroll range.
                int previousOffset = dataGridView1.HorizontalScrollingOffset;
                dataGridView1.HorizontalScrollingOffset = previousOffset + 5;
                if (dataGridView1.HorizontalScrollingOffset == previousOffset)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the index of the column tagged with dataColumnField, or 0 when none matches, so
        /// the first column is returned by default.
        /// </summary>
        private int GetDataColumnIndex()
        {
            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                if ((column.Tag.ToString() == dataColumnField))
                {
                    return column.Index;
                }
            }
            // When the field is not in the grid, the value is taken from the first column.
            return 0;
        }

        /// <summary>
        /// Returns -1 when inactv is not among the columns. A -1 never matches a real column index.
        /// </summary>
        private int GetInactiveDataColumnIndex()
        {
            foreach (DataGridViewColumn column in dataGridView1.Columns)
            {
                if ((column.Tag.ToString() == inactiveColumnField))
                {
                    return column.Index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Hiding is refused while inactive records are shown, since the grid then has the extra
        /// inactv column at index 0.
        /// </summary>
        private void hideColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Mnu_ShowInactive.Checked)
            {
                MBMessageBox.mbMsgBox("Unable to hide column while showing the Inactive column.");
            }
            else
            {
                PopulateGridWithNewColumns(GetAllButCurrentColumnFields());
            }
        }

        /// <summary>
        /// Returns the current WndTbl columns without the column that was right-clicked, for
        /// example "a,b,c" without b gives "a,c". For lgract and tkfprt, hiding recnum keeps the
        /// current columns unchanged.
        /// </summary>
        private string GetAllButCurrentColumnFields()
        {
            // mouseDownColumn was set by the right-click that opened the menu.
            string columnToCut = dataGridView1.Columns[mouseDownColumn].Tag.ToString();
            string newFieldList = string.Empty;

            // Note that just because they had recnum as part of the query doesn't mean we want to show it
            if ((GlobalConstants.WndTbl.ToLower() == FileList.LGRACT && columnToCut == "lgract.recnum") ||
                (GlobalConstants.WndTbl.ToLower() == FileList.TKFPRT && columnToCut == "tkfprt.recnum"))
            {
                // Just show the called table without the extra fields
                newFieldList = GetCurrentColumns().TrimEnd(new char[] { ',' });
            }
            else
            {
                // exclude the clicked column on grid context menu 
                newFieldList = GetCurrentColumns().Replace(columnToCut, @"").Replace(@",,", @",").TrimEnd(new char[] { ',' });
            }

            return newFieldList;
        }

        private void Text1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (!isPickListMode)
                {
                    PassBackSelectedValue();
                }
                else
                {
                    //  Pick all the selected records and refresh the list
                    ManagePickListData(dataGridView1.CurrentRow.Index);
                    // In pick-list mode Return toggles the current row and then refreshes. The
                    // refresh clears the typed filter and paints the picks again.
                    DoRefresh();
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                //  Move down to the file view when down is pressed
                FormManager.Frm_Set_Fcs(dataGridView1);
            }
        }

        /// <summary>
        /// A click selects the node. A node with children toggles open or closed, and a childless
        /// node with the plus image loads its children.
        /// </summary>
        private void OutLine1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            OutLine1.SelectedNode = e.Node;
            // Once children are loaded, a click only toggles the node.
            if (e.Node.Nodes.Count > 0)
            {
                if (e.Node.IsExpanded)
                {
                    e.Node.Collapse();
                }
                else
                {
                    e.Node.Expand();
                }
            }
            // opening up parts and assemblies from tree node (can do this since we know the selected records are appended with a plus)
            else if (OutLine1.SelectedNode.ImageKey == "OutlinePlus")
            {
                PopulateSelectedNode();
            }
        }

        private void OutLine1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Right && OutLine1.SelectedNode.ImageKey == "OutlinePlus")
            {
                PopulateSelectedNode();
            }
        }

        /// <summary>
        /// Reads the child classes of the selected node from prtcls or asmcls, matching parcls
        /// against the node's number, and adds them under it.
        /// </summary>
        private void PopulateSelectedNode()
        {
            string fieldList = string.Empty;
            string valueToEvaluate = string.Empty;
            string query = string.Empty;
            // isPartsOrAssemblies decides the table. Any value other than "parts" reads
            // assemblies.
            if (isPartsOrAssemblies == @"parts")
            {
                fieldList = @"prtcls.recnum,prtcls.clsnme,prtcls.indent,prtcls.haskid";

                // remove the VB legacy formatting when using the value as a condition
                valueToEvaluate = MBString.Str_Num_Val(OutLine1.SelectedNode.Text).ToString();
                // The node text "12 - Beams" gives 12 as its numeric value, so the query is "...
                // where prtcls.parcls = 12".
                query = "select " + fieldList + " from prtcls where prtcls.parcls = " + valueToEvaluate + " order By prtcls.recnum";
            }
            else
            {
                fieldList = @"asmcls.recnum,asmcls.clsnme,asmcls.indent,asmcls.haskid";

                // remove the VB legacy formatting when using the value as a condition
                valueToEvaluate = MBString.Str_Num_Val(OutLine1.SelectedNode.Text).ToString();
                query = "select " + fieldList + " from asmcls where asmcls.parcls = " + valueToEvaluate + " order By asmcls.recnum";
            }

            // The node is passed by reference so AddChildren can add to it. The empty title means
            // no header pair is added.
            TreeNode node = OutLine1.SelectedNode;
            AddChildren(ref node, GetClassList(query, ref fieldList, string.Empty));
            OutLine1.SelectedNode.Expand();
        }

        /// <summary>
        /// Adds "n - name" child nodes from four-field records. A child flag of "1" gives the plus
        /// image, so that child is loaded when opened.
        /// </summary>
        private void AddChildren(ref TreeNode node, string childData)
        {
            while (childData.Length > 0)
            {
                string placeholder = MBString.Str_Nxt_Stx(ref childData, "\t");
                string category = MBString.Str_Nxt_Stx(ref childData, "\t");
                // The third field of each record is parsed into itemNumber.
                decimal itemNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref childData, "\t"));

                string itemHasChildren = MBString.Str_Nxt_Stx(ref childData, "\t");
                node.Nodes.Add(placeholder, placeholder + " - " + category, 3, 3);
                // Only flagged children get the plus image, and only those can be loaded.
                if (itemHasChildren == "1")
                {
                    node.Nodes[node.Nodes.Count - 1].ImageKey = "OutlinePlus";
                    node.Nodes[node.Nodes.Count - 1].SelectedImageKey = "OutlinePlus";

                }
            }
        }

        /// <summary>
        /// The caption is recomputed for the new width.
        /// </summary>
        private void Lookup_Resize(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        /// <summary>
        /// Opens Quick Add for WndTbl and then refreshes the list, so a record just added appears.
        /// </summary>
        private void Mnu_QuickAdd_Click(object sender, EventArgs e)
        {
            QuickAdd.DefInstance.QuickAddTableName = GlobalConstants.WndTbl;

            // The client location is passed as the parent srvloc.recnum, using the same validity
            // test as ConfigureToolBar.
            if (GlobalConstants.ClnLoc.Length > 0 && GlobalConstants.ClnLoc != "-1" && GlobalConstants.ClnLoc != "0")
            {
                QuickAdd.DefInstance.ParentFields.Add("srvloc.recnum", GlobalConstants.ClnLoc);
            }
            // OnRefresh_Click runs once Frm_Shw_Frm returns.
            FormManager.Frm_Shw_Frm(QuickAdd.DefInstance, 1);
            OnRefresh_Click(null, null);
        }

        /// <summary>
        /// Rebuilds the view for the chosen item and then applies the selected outline node again.
        /// It is ignored while the form loads, when ConfigureCostCodeView sets the selection.
        /// </summary>
        private void cmbCostCodeViews_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isFormLoading)
            {
                return;
            }

            // UpdateView runs the view's query without the outline filter, and DoAfterSelect below
            // adds it.
            UpdateView();

            // to force the filter if we call something without a prenode
            if (prevNode != null)
            {
                // Selecting prevNode again and calling DoAfterSelect applies the outline criteria
                // on top of the new view.
                OutLine1.SelectedNode = prevNode;
                DoAfterSelect();
            }

            dataGridView1.Focus();
        }

        /// <summary>
        /// Runs the query for the selected view. The index follows the items left in the list: 0 is
        /// All, 1 is Job or, in a two-item list, the one limit left, 2 is Job and Phase, and 3 is
        /// Subcontract or Purchase Order.
        /// </summary>
        private void UpdateView()
        {
            // ShowAll is set here so PopulateGridWithNewColumns knows whether to rebuild a view
            // query.
            switch (cmbCostCodeViews.SelectedIndex)
            {
                case 0: // All
                    ShowAll = true;
                    Mak_Rcd_Set(originalQuery);
                    break;
                case 1: // Job
                    ShowAll = false;
                    // A two-item list from ConfigureCostCodeViewForNoJobBudget holds All and one
                    // limit view. Index 1 is then the subcontract, PO or year view, checked in
                    // that order.
                    if (cmbCostCodeViews.Items.Count == 2)
                    {
                        if (!string.IsNullOrEmpty(queryWithSubcontractLimits) || !string.IsNullOrEmpty(queryWithPOLimits) || !string.IsNullOrEmpty(queryWithYearLimits))
                        {
                            // special case where we only have two items in the list
                            if (!string.IsNullOrEmpty(queryWithSubcontractLimits))
                            {
                                queryWithSubcontractLimits = AddLimits(originalQuery, limitsSubcontract);
                                Mak_Rcd_Set(queryWithSubcontractLimits);
                            }
                            else if (!string.IsNullOrEmpty(queryWithPOLimits))
                            {
                                queryWithPOLimits = AddLimits(originalQuery, limitsPO);
                                Mak_Rcd_Set(queryWithPOLimits);
                            }
                            else
                            {
                                queryWithYearLimits = originalQuery + ModifyQuery(originalQuery, limitsYear);
                                Mak_Rcd_Set(queryWithYearLimits);
                            }
                            break;
                        }
                    }
                    // The job limits are created on first use: in a two-item list they reuse the
                    // phase limits, otherwise they are built from jobValue.
                    if (string.IsNullOrEmpty(limitsJob))
                    {
                        if (cmbCostCodeViews.Items.Count == 2)
                        {
                            limitsJob = limitsPhase;
                        }
                        else
                        {
                            limitsJob = DBFunctions.CreateCostCodeLimits(jobValue.ToString(), true);
                        }
                    }
                    queryWithJobLimits = AddLimits(originalQuery, limitsJob);
                    Mak_Rcd_Set(queryWithJobLimits);
                    break;
                case 2: // Job and Phase
                    ShowAll = false;
                    queryWithPhaseLimits = AddLimits(originalQuery, limitsPhase);
                    Mak_Rcd_Set(queryWithPhaseLimits);
                    break;
                // Index 3 is Subcontract when subcontract limits exist, otherwise Purchase Order.
                case 3: // Subcontract
                    ShowAll = false;
                    if (!string.IsNullOrEmpty(queryWithSubcontractLimits))
                    {
                        queryWithSubcontractLimits = AddLimits(originalQuery, limitsSubcontract);
                        Mak_Rcd_Set(queryWithSubcontractLimits);
                    }
                    else
                    {
                        queryWithPOLimits = AddLimits(originalQuery, limitsPO);
                        Mak_Rcd_Set(queryWithPOLimits);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs the given query, or currentQuery when it is empty, with the inactv column
        /// prepended, makes that column sortable, and keeps the two query fields consistent.
        /// currentQueryWithInactive ends up holding the query run, and currentQuery the query
        /// without inactv.
        /// </summary>
        private void IncludeInactiveInQuery(string outlineSelectionQuery)
        {
            string query = string.Empty;
            // An empty argument means the toggle was switched on, so the query already showing is
            // reused.
            if (string.IsNullOrEmpty(outlineSelectionQuery))
            {
                query = currentQuery;
            }
            else
            {
                query = outlineSelectionQuery;
            }

            // In case we repopulate the already initialized grid with the inactv column included
            string originalQueryWithInactv = query;
            // The column is added only once, since the query may already include inactv.
            if (!originalQueryWithInactv.Contains(inactiveColumnField))
            {
                // The query is lowercased and "select " removed, then "select inactv," is put in
                // front, for example "select actrec.inactv,actrec.recnum ...".
                originalQueryWithInactv = originalQueryWithInactv.ToLower().Replace(@"select ", "");
                originalQueryWithInactv = @"select " + inactiveColumnField + "," + originalQueryWithInactv;
            }
            Mak_Rcd_Set(originalQueryWithInactv);
            // The inactive column is made sortable by clicking its header.
            for (int columnIndex = 0; columnIndex < dataGridView1.Columns.Count; columnIndex++)
            {
                if (dataGridView1.Columns[columnIndex].Tag.ToString() == inactiveColumnField)
                {
                    dataGridView1.Columns[columnIndex].SortMode = DataGridViewColumnSortMode.Automatic;
                }
            }

            // Mak_Rcd_Set has just set currentQuery to the query with inactv. That value is moved
            // to currentQueryWithInactive and currentQuery gets the query without it.
            currentQueryWithInactive = currentQuery;
            currentQuery = query;
        }

        /// <summary>
        /// Sets the selected records active or inactive when the inactive cell is clicked in edit mode
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Works only in edit mode. The state of the first selected cell decides the new state
            // for all selected rows, each changed row's inactv value is written in one
            // transaction, and other rows are set to match in the grid.
            if (Mnu_EditInactive.Checked)
            {
                int inactvColumn = 0;
                int recordNumColumn = 0;
                
                // Both column indexes are found by Tag. They default to 0 when not found.
                for (int columnIndex = 0; columnIndex < dataGridView1.Columns.Count; columnIndex++)
                {
                    if (dataGridView1.Columns[columnIndex].Tag.ToString() == inactiveColumnField)
                    {
                        inactvColumn = columnIndex;
                    }
                    else if (dataGridView1.Columns[columnIndex].Tag.ToString() == GlobalConstants.WndTbl + ".recnum")
                    {
                        // For lgract and tkfprt a description column can carry the same recnum
                        // Tag. It is skipped by its "(... Name)" header so the record's own number
                        // column is used.
                        if (GlobalConstants.WndTbl.ToLower() == "lgract")
                        {
                            if (dataGridView1.Columns[columnIndex].HeaderText != @"(" + GetColumnHeaderTextForField("lgract.sumact").TrimEnd(new char[] { '#' }) + @" Name)")
                            {
                                recordNumColumn = columnIndex;
                            }
                        }
                        else if (GlobalConstants.WndTbl.ToLower() == "tkfprt")
                        {
                            if (dataGridView1.Columns[columnIndex].HeaderText != @"(" + GetColumnHeaderTextForField("tkfprt.labnum").TrimEnd(new char[] { '#' }) + @" Name)")
                            {
                                recordNumColumn = columnIndex;
                            }
                        }
                        else
                        {
                            recordNumColumn = columnIndex;
                        }
                    }
                }

                // Only clicks in the inactv column change anything.
                if (e.ColumnIndex == dataGridView1.Columns[inactvColumn].Index)
                {
                    int selectTypeFirst = 0;
                    int selectedRowFirst = 0;
                    int selectCount = 0;
                    // The first selected cell fixes the direction: selectType 1 when its edited
                    // value reads "true", meaning the item becomes inactive.
                    foreach (DataGridViewCell cell in dataGridView1.SelectedCells)
                    {
                        int selectType = 0;
                        selectCount++;

                        if (dataGridView1.Rows[cell.RowIndex].Cells[inactvColumn].EditedFormattedValue.ToString().ToLower() == "true")
                        {
                            selectType = 1;
                        }

                        if (selectCount == 1)
                        {
                            selectTypeFirst = selectType;
                            selectedRowFirst = cell.RowIndex;
                        }
                    }
                    // The key is the record number. The value is 1 to make the record inactive and
                    // 0 to make it active again.
                    Dictionary<decimal, int> selectedColumns = new Dictionary<decimal, int>();

                    foreach (DataGridViewCell cell in dataGridView1.SelectedCells)
                    {
                        // The record number is read from the record number column found above.
                        decimal recnum = MBString.Str_Num_Val(dataGridView1.Rows[cell.RowIndex].Cells[recordNumColumn].Value.ToString());
                        
                        int select = 0; // going to uncheck it i.e. activate item

                        // The clicked row uses EditedFormattedValue, the check box state after the
                        // click. The other rows are set only where their stored value differs from
                        // the first row's new state.
                        if (cell.RowIndex == selectedRowFirst)
                        {
                            if (dataGridView1.Rows[cell.RowIndex].Cells[inactvColumn].EditedFormattedValue.ToString().ToLower() == "true")
                            {
                                select = 1;  // going to check it i.e. inactivate item
                            }
                            selectedColumns.Add(recnum, select);
                        }
                        else if (dataGridView1.Rows[cell.RowIndex].Cells[inactvColumn].Value.ToString().ToLower() == "true" && selectTypeFirst == 0)
                        {
                            // The other selected rows are changed in the grid to match the first
                            // row.
                            select = 0;
                            dataGridView1.Rows[cell.RowIndex].Cells[inactvColumn].Value = "false";
                            selectedColumns.Add(recnum, select);
                        }
                        else if (dataGridView1.Rows[cell.RowIndex].Cells[inactvColumn].Value.ToString().ToLower() == "false" && selectTypeFirst == 1)
                        {
                            select = 1;
                            dataGridView1.Rows[cell.RowIndex].Cells[inactvColumn].Value = "true";
                            selectedColumns.Add(recnum, select);
                        }
                    }

                    // All updates share one transaction, so either every record changes or the SQL
                    // error is shown and none are committed.
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                foreach (KeyValuePair<decimal, int> kvp in selectedColumns)
                                {
                                    // Numeric flags store 1 or 0. The other type stores "Y" for
                                    // inactive and an empty string for active.
                                    if (inactiveFieldType == "N")
                                    {
                                        // make sure the lgrsub setting from FileMaint is accounted for (ctract)
                                        if (GlobalConstants.WndTbl.ToLower() == FileList.LGRSUB && GlobalConstants.CtlAct.Length > 0)
                                        {
                                            // When the window was opened for one control account,
                                            // the subledger update also matches ctract, so only
                                            // that account's row changes.
                                            Dictionary<string, string> conditions = new Dictionary<string, string>();
                                            conditions.Add("recnum", kvp.Key.ToString());
                                            conditions.Add("ctract", GlobalConstants.CtlAct);
                                            MiddleMan.IsUpdatedField(transaction, GlobalConstants.WndTbl, "inactv", kvp.Value.ToString(), conditions, false);
                                        }
                                        else
                                        {
                                            MiddleMan.IsUpdatedField(transaction, GlobalConstants.WndTbl, "inactv", kvp.Value.ToString(), kvp.Key.ToString(), "recnum", false);
                                        }
                                    }
                                    else
                                    {
                                        string isActive = string.Empty;
                                        // if the record is inactive we need to change it to Y
                                        // if the record is not inactive change it to empty string
                                        if (kvp.Value == 1)
                                        {
                                            isActive = @"Y";
                                        }
                                        MiddleMan.IsUpdatedField(transaction, GlobalConstants.WndTbl, "inactv", isActive, kvp.Key.ToString(), "recnum", false);
                                    }
                                }
                                // A SQL failure is reported after the using block has disposed the
                                // uncommitted transaction.
                                transaction.Commit();
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
                        {
                            MessageStrings.ShowSQLErrorMessage(ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks that a header drag reordered the columns, for CellMouseUp. While inactive records
        /// are shown, the inactv column is kept first.
        /// </summary>
        private void dataGridView1_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (checkForColumnReorder)
            {
                if (Mnu_ShowInactive.Checked)
                {
                    // When inactv at index 0 has been moved, its display index is put back on the
                    // next mouse up. Moving it during the change event itself is not done here.
                    if (e.Column.Index == 0 && e.Column.DisplayIndex != 0)
                    {
                        // The handler is declared first so the anonymous method can remove itself
                        // after running once.
                        System.Windows.Forms.MouseEventHandler handler = null;
                        handler = delegate(System.Object sender1, MouseEventArgs mouseEventArgs)
                            {
                                dataGridView1.Columns[0].DisplayIndex = 0;
                                dataGridView1.MouseUp -= (handler);
                                return;
                            };
                        dataGridView1.MouseUp += (handler);
                    }
                }
                // The flag is set whenever a reorder starts from a header press, even when inactv
                // is moved back.
                columnReordered = true;
            }
        }

        /// <summary>
        /// Returns the header of the column tagged with the given table.field, or an empty string.
        /// The loop keeps going, so the last matching column wins.
        /// </summary>
        private string GetColumnHeaderTextForField(string tableDotFieldName)
        {
            string columnHeader = string.Empty;
            
            // Columns without a Tag are skipped.
            for (int columnIndex = 0; columnIndex < dataGridView1.Columns.Count; columnIndex++)
            {
                if (dataGridView1.Columns[columnIndex].Tag != null)
                {
                    if (dataGridView1.Columns[columnIndex].Tag.ToString() == tableDotFieldName)
                    {
                        columnHeader = dataGridView1.Columns[columnIndex].HeaderText;
                    }
                }
            }
            
            return columnHeader;
        }

        /// <summary>
        /// Switches inactive edit mode. On, it shows inactive records and makes every other column
        /// read-only so only the check boxes can change, with cell selection for multi-row edits.
        /// Off, it restores row selection, programmatic editing and column reordering.
        /// </summary>
        private void Mnu_EditInactive_Click(object sender, EventArgs e)
        {
            // The item works as a toggle, flipping its own Checked state on each click.
            Mnu_EditInactive.Checked = !Mnu_EditInactive.Checked;
            if (Mnu_EditInactive.Checked)
            {
                // Editing needs the inactv column, so showing inactive records is switched on
                // first.
                if (!Mnu_ShowInactive.Checked)
                {
                    Mnu_ShowInactive.PerformClick();
                }
                dataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
                dataGridView1.EditMode = DataGridViewEditMode.EditOnKeystroke;
                dataGridView1.MultiSelect = true;
                dataGridView1.AllowUserToOrderColumns = false;
                // The read-only settings are not undone when editing is switched off. The columns
                // are recreated on the next load.
                for (int columnIndex = 0; columnIndex < dataGridView1.Columns.Count; columnIndex++)
                {
                    if (dataGridView1.Columns[columnIndex].Tag.ToString() != inactiveColumnField)
                    {
                        dataGridView1.Columns[columnIndex].ReadOnly = true;
                    }
                }
            }
            else
            {
                // Multi-select comes back only in pick-list mode.
                dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                dataGridView1.EditMode = DataGridViewEditMode.EditProgrammatically;
                dataGridView1.MultiSelect = isPickListMode;
                dataGridView1.AllowUserToOrderColumns = true;
            }
        }

        /// <summary>
        /// Switches the inactv column and the inactive records. Off runs currentQuery, which never
        /// has the inactive column, and Mak_Rcd_Set filters the inactive rows out again. Edit mode
        /// is switched off first.
        /// </summary>
        private void Mnu_ShowInactive_Click(object sender, EventArgs e)
        {
            Mnu_ShowInactive.Checked = !Mnu_ShowInactive.Checked;
            if (Mnu_ShowInactive.Checked)
            {
                // The empty argument makes IncludeInactiveInQuery rerun currentQuery with inactv
                // added.
                IncludeInactiveInQuery(string.Empty);
            }
            else
            {
                // Edit mode cannot stay on without the inactive column.
                if (Mnu_EditInactive.Checked)
                {
                    Mnu_EditInactive.PerformClick();
                }

                // Clearing this stops DoRefresh and the reorder code from using the stale inactive
                // query.
                currentQueryWithInactive = string.Empty;
                Mak_Rcd_Set(currentQuery);
            }
            // The sort is applied again by field name, since adding or removing inactv shifts the
            // column indexes.
            SetSortColumnByFieldName();
        }

        /// <summary>
        /// Disposes the designer components container along with the form.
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

        /// <summary>
        /// Designer layout. The code relies on its fixed parts: the six view items indexed 0 to 5,
        /// the OutlinePlus and OutlineMinus keys in imgLeaves, Hide Column as menuPoP item 0, and
        /// the menu and button names removed by key.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Lookup));
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imgArrows = new System.Windows.Forms.ImageList(this.components);
            this.menuPoP = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.hideColumnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAllCloumnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imgLeaves = new System.Windows.Forms.ImageList(this.components);
            this.pnlCostCodeViews = new VbxPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbCostCodeViews = new VbxComboBox();
            this.Text1 = new VbxTextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lblClassTitle = new System.Windows.Forms.Label();
            this.OutLine1 = new System.Windows.Forms.TreeView();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.mbToolBar1 = new MBToolBar();
            this.pic_bar = new VbxPictureBox();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PickAll = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Pick = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OptionsSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Refresh = new System.Windows.Forms.ToolStripMenuItem();
            this.selectColumnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_QuickAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorInactive = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ShowInactive = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditInactive = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPoP.SuspendLayout();
            this.pnlCostCodeViews.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_bar)).BeginInit();
            this.MainMenu1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imgArrows
            // 
            this.imgArrows.Images.AddStrip((System.Drawing.Image)resources.GetObject("imgArrows.ImageStream"));
            this.imgArrows.TransparentColor = System.Drawing.Color.Magenta;
            this.imgArrows.Images.SetKeyName(0, "UpArrowBlue");
            this.imgArrows.Images.SetKeyName(1, "UpArrowGray");
            // 
            // menuPoP
            // 
            this.menuPoP.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuPoP.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hideColumnToolStripMenuItem,
            this.showAllCloumnsToolStripMenuItem});
            this.menuPoP.Name = "contextMenuStrip1";
            this.menuPoP.Size = new System.Drawing.Size(203, 48);
            // 
            // hideColumnToolStripMenuItem
            // 
            this.hideColumnToolStripMenuItem.Name = "hideColumnToolStripMenuItem";
            this.hideColumnToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.hideColumnToolStripMenuItem.Text = "Hide Column";
            this.hideColumnToolStripMenuItem.Click += new System.EventHandler(this.hideColumnToolStripMenuItem_Click);
            // 
            // showAllCloumnsToolStripMenuItem
            // 
            this.showAllCloumnsToolStripMenuItem.Name = "showAllCloumnsToolStripMenuItem";
            this.showAllCloumnsToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.showAllCloumnsToolStripMenuItem.Text = "Select Columns to Show";
            this.showAllCloumnsToolStripMenuItem.Click += new System.EventHandler(this.mnu_SelectColumnsToShow_Click);
            // 
            // imgLeaves
            // 
            this.imgLeaves.Images.AddStrip((System.Drawing.Image)resources.GetObject("imgLeaves.ImageStream"));
            this.imgLeaves.TransparentColor = System.Drawing.Color.Magenta;
            this.imgLeaves.Images.SetKeyName(0, "OutlinePlus");
            this.imgLeaves.Images.SetKeyName(1, "OutlineMinus");
            // 
            // pnlCostCodeViews
            // 
            this.pnlCostCodeViews.Controls.Add(this.label1);
            this.pnlCostCodeViews.Controls.Add(this.cmbCostCodeViews);
            this.pnlCostCodeViews.CurrentX = 0;
            this.pnlCostCodeViews.CurrentY = 0;
            this.pnlCostCodeViews.DataField = "";
            this.pnlCostCodeViews.DrawMode = 0;
            this.pnlCostCodeViews.DrawStyle = 0;
            this.pnlCostCodeViews.DrawWidth = 1;
            this.pnlCostCodeViews.FillColor = System.Drawing.SystemColors.ControlText;
            this.pnlCostCodeViews.FillStyle = 0;
            this.pnlCostCodeViews.Location = new System.Drawing.Point(227, 25);
            this.pnlCostCodeViews.MouseIcon = null;
            this.pnlCostCodeViews.Name = "pnlCostCodeViews";
            this.pnlCostCodeViews.PaintBackground = true;
            this.pnlCostCodeViews.Redraw = true;
            this.pnlCostCodeViews.Size = new System.Drawing.Size(162, 25);
            this.pnlCostCodeViews.TabIndex = 21;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
            | System.Drawing.StringFormatFlags.NoClip);
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this.pnlCostCodeViews.TextWidthStringFormat = stringFormat1;
            this.pnlCostCodeViews.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "View by";
            // 
            // cmbCostCodeViews
            // 
            this.cmbCostCodeViews.BackColor = System.Drawing.SystemColors.Window;
            this.cmbCostCodeViews.DataChanged = false;
            this.cmbCostCodeViews.DataField = "";
            this.cmbCostCodeViews.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCostCodeViews.DropDownStyleIsDropDown = false;
            this.cmbCostCodeViews.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbCostCodeViews.FormattingEnabled = true;
            this.cmbCostCodeViews.HasChangeHistory = false;
            this.cmbCostCodeViews.HasSecurity = false;
            this.cmbCostCodeViews.Items.AddRange(new object[] {
            "All",
            "Job",
            "Job and Phase",
            "Subcontract",
            "Purchase Order",
            "Current Year"});
            this.cmbCostCodeViews.Location = new System.Drawing.Point(54, 1);
            this.cmbCostCodeViews.Name = "cmbCostCodeViews";
            this.cmbCostCodeViews.Size = new System.Drawing.Size(108, 23);
            this.cmbCostCodeViews.TabIndex = 0;
            this.cmbCostCodeViews.Tag = "";
            this.cmbCostCodeViews.SelectedIndexChanged += new System.EventHandler(this.cmbCostCodeViews_SelectedIndexChanged);
            // 
            // Text1
            // 
            this.Text1.AcceptsReturn = true;
            this.Text1.BackColor = System.Drawing.SystemColors.Window;
            this.Text1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text1.DataChanged = false;
            this.Text1.DataField = "";
            this.Text1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text1.HasChangeHistory = false;
            this.Text1.HasSecurity = false;
            this.Text1.HideCaret = false;
            this.Text1.IsGridTextBox = false;
            this.Text1.KillF7Default = false;
            this.Text1.Location = new System.Drawing.Point(42, 27);
            this.Text1.MaxLength = 0;
            this.Text1.Name = "Text1";
            this.Text1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text1.SelectTextOnEnter = true;
            this.Text1.Size = new System.Drawing.Size(95, 23);
            this.Text1.SuppressMessages = false;
            this.Text1.SuppressSelectOnFocus = false;
            this.Text1.TabIndex = 2;
            this.Text1.TabStop = false;
            this.Text1.UnderlineColor = System.Drawing.Color.Red;
            this.Text1.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this.Text1.Enter += new System.EventHandler(this.Text1_Enter);
            this.Text1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 51);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lblClassTitle);
            this.splitContainer1.Panel1.Controls.Add(this.OutLine1);
            this.splitContainer1.Panel1MinSize = 2;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView1);
            this.splitContainer1.Size = new System.Drawing.Size(606, 456);
            this.splitContainer1.SplitterDistance = 137;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.TabStop = false;
            // 
            // lblClassTitle
            // 
            this.lblClassTitle.AutoSize = true;
            this.lblClassTitle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblClassTitle.Location = new System.Drawing.Point(2, 5);
            this.lblClassTitle.Name = "lblClassTitle";
            this.lblClassTitle.Size = new System.Drawing.Size(72, 15);
            this.lblClassTitle.TabIndex = 20;
            this.lblClassTitle.Text = "<ClassTitle>";
            // 
            // OutLine1
            // 
            this.OutLine1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.OutLine1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.OutLine1.FullRowSelect = true;
            this.OutLine1.HideSelection = false;
            this.OutLine1.Indent = 20;
            this.OutLine1.Location = new System.Drawing.Point(-1, 23);
            this.OutLine1.Name = "OutLine1";
            this.OutLine1.ShowLines = false;
            this.OutLine1.ShowPlusMinus = false;
            this.OutLine1.ShowRootLines = false;
            this.OutLine1.Size = new System.Drawing.Size(138, 433);
            this.OutLine1.TabIndex = 1;
            this.OutLine1.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.OutLine1_AfterCollapse);
            this.OutLine1.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OutLine1_AfterExpand);
            this.OutLine1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OutLine1_AfterSelect);
            this.OutLine1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.OutLine1_NodeMouseClick);
            this.OutLine1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OutLine1_KeyDown);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(465, 456);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDown);
            this.dataGridView1.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseUp);
            this.dataGridView1.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView1_ColumnDisplayIndexChanged);
            this.dataGridView1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseClick);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataGridView1_KeyPress);
            this.dataGridView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDoubleClick);
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Margin = new System.Windows.Forms.Padding(4);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(606, 27);
            this.mbToolBar1.TabIndex = 20;
            this.mbToolBar1.TabStop = false;
            // 
            // pic_bar
            // 
            this.pic_bar.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left);
            this.pic_bar.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.pic_bar.CurrentX = 0;
            this.pic_bar.CurrentY = 0;
            this.pic_bar.Cursor = System.Windows.Forms.Cursors.SizeWE;
            this.pic_bar.DataField = "";
            this.pic_bar.DragIcon = null;
            this.pic_bar.DrawMode = 0;
            this.pic_bar.DrawStyle = 0;
            this.pic_bar.DrawWidth = 1;
            this.pic_bar.FillColor = System.Drawing.Color.Empty;
            this.pic_bar.FillStyle = 0;
            this.pic_bar.ForeColor = System.Drawing.SystemColors.WindowText;
            this.pic_bar.Location = new System.Drawing.Point(142, 350);
            this.pic_bar.MouseIcon = null;
            this.pic_bar.Name = "pic_bar";
            this.pic_bar.Redraw = true;
            this.pic_bar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.pic_bar.Size = new System.Drawing.Size(10, 159);
            this.pic_bar.TabIndex = 17;
            this.pic_bar.TabStop = false;
            stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat2.FormatFlags = ((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
            | System.Drawing.StringFormatFlags.NoClip);
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat2.Trimming = System.Drawing.StringTrimming.None;
            this.pic_bar.TextWidthStringFormat = stringFormat2;
            this.pic_bar.Visible = false;
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Options,
            this.Mnu_Help});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(606, 24);
            this.MainMenu1.TabIndex = 18;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(93, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Options
            // 
            this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_PickAll,
            this.Mnu_Pick,
            this.Mnu_OptionsSeparator,
            this.Mnu_Refresh,
            this.selectColumnsToolStripMenuItem,
            this.Mnu_QuickAdd,
            this.separatorInactive,
            this.Mnu_ShowInactive,
            this.Mnu_EditInactive});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_PickAll
            // 
            this.Mnu_PickAll.Name = "Mnu_PickAll";
            this.Mnu_PickAll.Size = new System.Drawing.Size(202, 22);
            this.Mnu_PickAll.Text = "Insert &All Items";
            this.Mnu_PickAll.Visible = false;
            this.Mnu_PickAll.Click += new System.EventHandler(this.Mnu_PickAll_Click);
            // 
            // Mnu_Pick
            // 
            this.Mnu_Pick.Name = "Mnu_Pick";
            this.Mnu_Pick.Size = new System.Drawing.Size(202, 22);
            this.Mnu_Pick.Text = "Insert &Selected Items";
            this.Mnu_Pick.Click += new System.EventHandler(this.Mnu_Pick_Click);
            // 
            // Mnu_OptionsSeparator
            // 
            this.Mnu_OptionsSeparator.Name = "Mnu_OptionsSeparator";
            this.Mnu_OptionsSeparator.Size = new System.Drawing.Size(199, 6);
            // 
            // Mnu_Refresh
            // 
            this.Mnu_Refresh.Name = "Mnu_Refresh";
            this.Mnu_Refresh.Size = new System.Drawing.Size(202, 22);
            this.Mnu_Refresh.Text = "&Refresh List";
            this.Mnu_Refresh.Click += new System.EventHandler(this.OnRefresh_Click);
            // 
            // selectColumnsToolStripMenuItem
            // 
            this.selectColumnsToolStripMenuItem.Name = "selectColumnsToolStripMenuItem";
            this.selectColumnsToolStripMenuItem.Size = new System.Drawing.Size(202, 22);
            this.selectColumnsToolStripMenuItem.Text = "Select &Columns to Show";
            this.selectColumnsToolStripMenuItem.Click += new System.EventHandler(this.mnu_SelectColumnsToShow_Click);
            // 
            // Mnu_QuickAdd
            // 
            this.Mnu_QuickAdd.Name = "Mnu_QuickAdd";
            this.Mnu_QuickAdd.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q);
            this.Mnu_QuickAdd.Size = new System.Drawing.Size(202, 22);
            this.Mnu_QuickAdd.Text = "Quick Add";
            this.Mnu_QuickAdd.Click += new System.EventHandler(this.Mnu_QuickAdd_Click);
            // 
            // separatorInactive
            // 
            this.separatorInactive.Name = "separatorInactive";
            this.separatorInactive.Size = new System.Drawing.Size(199, 6);
            // 
            // Mnu_ShowInactive
            // 
            this.Mnu_ShowInactive.Name = "Mnu_ShowInactive";
            this.Mnu_ShowInactive.Size = new System.Drawing.Size(202, 22);
            this.Mnu_ShowInactive.Text = "Show &Inactive Records";
            this.Mnu_ShowInactive.Click += new System.EventHandler(this.Mnu_ShowInactive_Click);
            // 
            // Mnu_EditInactive
            // 
            this.Mnu_EditInactive.Name = "Mnu_EditInactive";
            this.Mnu_EditInactive.Size = new System.Drawing.Size(202, 22);
            this.Mnu_EditInactive.Text = "Edit Inactive Se&tting";
            this.Mnu_EditInactive.Click += new System.EventHandler(this.Mnu_EditInactive_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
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
            // Lookup
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(606, 507);
            this.Controls.Add(this.pnlCostCodeViews);
            this.Controls.Add(this.Text1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.pic_bar);
            this.Controls.Add(this.MainMenu1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.HelpContextID = 2533;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(326, 46);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "Lookup";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Lookup";
            this.Text = "Window Lookup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Lookup_FormClosing);
            this.Load += new System.EventHandler(this.Lookup_Load);
            this.Shown += new System.EventHandler(this.Lookup_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Lookup_KeyDown);
            this.Resize += new System.EventHandler(this.Lookup_Resize);
            this.menuPoP.ResumeLayout(false);
            this.pnlCostCodeViews.ResumeLayout(false);
            this.pnlCostCodeViews.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_bar)).EndInit();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
