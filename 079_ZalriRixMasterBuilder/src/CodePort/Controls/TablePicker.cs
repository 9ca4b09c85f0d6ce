/*
 * A WinForms user control that lets the user pick a reporting table from a menu-ordered tree or
 * from a flat list of table descriptions. The "List Tables by Name" checkbox switches between the
 * two views. The tree is built from MnuDat rows flagged RptMnu = 1: each menu row becomes a node
 * keyed "X" plus its menu numbers, and tables whose report menu numbers match a submenu row are
 * added beneath it. Both views draw on MiddleMan.fieldProps and keep only tables that GateKeeper
 * allows for reports. Selections, Enter, double-clicks and checkbox changes reach the host through
 * the control's events, and IsValidSelection records whether the last pick was a table rather than
 * a menu node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.DataAccess;
using ZalriRix.BusinessObjects;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class TablePicker : UserControl
    {
        /// <summary>
        /// Carries the display text and the table name; picks from the flat list pass an empty
        /// name.
        /// </summary>
        public event TableSelectedEventHandler TableSelected;
        public event InvalidTableSelectedEventHandler InvalidTableSelected;
        public event ListAllCheckChangedEventHandler ListAllCheckChanged;
        public event ReturnKeyKeyDownEventHandler ReturnKeyKeyDown;
        public event DoubleClickListEventHandler DoubleClickList;

        /// <summary>
        /// Set only by the connection-only PopulateTableList; Enter and double-click events are
        /// raised only when it is true.
        /// </summary>
        private bool isPrimaryTablePicker;
        public bool IsCheckedListAllTables;
        /// <summary>
        /// Updated by the selection handlers: false for menu nodes, true for tables and the
        /// Calculated Fields entry.
        /// </summary>
        public bool IsValidSelection;

        /// <summary>
        /// Together with a non-empty _calcFields, adds a "Calculated Fields" entry to whichever
        /// view is built.
        /// </summary>
        public bool IsUsedForInsert { get; set; }
        private string _primaryTable = string.Empty;
        private List<ZalriRix.MasterBuilder.Reporting.CalcField> _calcFields = new List<ZalriRix.MasterBuilder.Reporting.CalcField>();
        /// <summary>
        /// Tracks which layout SetCheckBoxPosition last applied, so the views are shifted once per
        /// layout change and not on every resize.
        /// </summary>
        private bool isCheckBoxIsOnRight = true;

        #region TablePicker code

        public TablePicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// SetCheckBoxPosition does nothing until Load has set this.
        /// </summary>
        private bool hasControlLoaded = false;
        private void TablePicker_Load(Object sender, EventArgs e)
        {
            // Puts the label and checkbox at the back of the z-order, so the tree and list draw
            // over them where they overlap.
            label1.SendToBack();
            chkListAll.SendToBack();

            hasControlLoaded = true;
        }
        /// <summary>
        /// Overloaded method for populating the table list for a specific primary table
        /// </summary>
        public void PopulateTableList(Connection connection, string primaryTable, bool getFirstLevelOnly = false, List<string> emailMessageTableList = null)
        {
            // A named primary table has its tree filled by Dbs_Lod_Tbl, and the picker is not
            // marked primary, so the checkbox keeps its hidden default. An empty name falls back
            // to the full menu tree.
            if (primaryTable != String.Empty)
            {
                this._primaryTable = primaryTable;
                // Gives the loader an empty list instead of null.
                emailMessageTableList = emailMessageTableList ?? new List<string>();
                DBFunctions.Dbs_Lod_Tbl(_primaryTable, treeTables, getFirstLevelOnly, emailMessageTableList);
            }
            else
            {
                this.PopulateTableList(connection);
            }
        }

        /// <summary>
        /// Overloaded method for populating the table list 
        /// </summary>
        public void PopulateTableList(Connection connection)
        {
            // Only this path shows the checkbox and enables the Enter and double-click events.
            this.isPrimaryTablePicker = true;
            chkListAll.Visible = true;
            this.BuildTableTree(connection);
        }

        /// <summary>
        /// Lists all available tables
        /// </summary>
        private void ListAllTables()
        {
            // The list is filled once; later toggles back to list mode reuse the existing items.
            if (lstTables.Items.Count == 0)
            {
                if (this.IsUsedForInsert && _calcFields.Count > 0)
                        { lstTables.Items.Add(" Calculated Fields"); }

                // Keeps tables that have a description and ScnRel of at least 0, and skips mscfld
                // case-insensitively.
                var tblNameAndDesc = from tableFields in MiddleMan.fieldProps
                                     where tableFields.Value.TblDsc.Length > 0 && tableFields.Value.ScnRel > -1 && tableFields.Value.TblNme.ToLower() != "mscfld"
                                     select new { TblNme = tableFields.Value.TblNme, TblDsc = tableFields.Value.TblDsc };

                foreach (var info in tblNameAndDesc)
                {
                    //Check for Gatekeeper access
                    if (GateKeeper.GK_Lod_Obj((int)GateKeeper.Gk_Objs.fReports, info.TblNme, 0, string.Empty))
                    {
                        // The list shows only descriptions, so a repeated description is added
                        // once; SetDefaultTable maps descriptions back to table names.
                        if (!(lstTables.Items.Contains(info.TblDsc)))
                            { lstTables.Items.Add(info.TblDsc); }
                    }
                }
            }
            // Both views occupy the same rectangle (see treeTables_Resize), so only visibility
            // changes.
            treeTables.Visible = false;
            lstTables.Visible = true;
        }

        /// <summary>
        /// Builds the tables tree
        /// </summary>
        private void BuildTableTree(Connection connection)
        {
            // Cleared first, so rebuilding on each uncheck does not duplicate nodes.
            treeTables.Nodes.Clear();
            if (this.IsUsedForInsert && _calcFields.Count > 0)
                { this.treeTables.Nodes.Add("Calculated Fields");}

            this.LoadTree(connection);
            treeTables.Visible = true;
            lstTables.Visible = false;
        }
        /// <summary>
        /// Overloaded method for setting the current table based on Table Name
        /// </summary>
        public void SetDefaultTable(string tableName)
        {
            // In list mode each description is converted back to a table name for comparison. In
            // tree mode the node is found by key, and table nodes are keyed by table name.
            if (chkListAll.Checked)
            {
                foreach (object item in lstTables.Items)
                {
                    string tblName = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_GetTableNameFromDescription(item.ToString());
                    if (tblName == tableName)
                    {
                        lstTables.SelectedItem = item;
                        lstTables.Focus();

                        // Raised here directly, because setting SelectedItem in code does not
                        // raise the list's Click handler.
                        TableSelected(lstTables, new TableSelectedEventArgs(lstTables.SelectedItems[0].ToString(), ""));
                        return;
                    }
                }
            }
            else
            {
                TreeNode node = ZalriRix.MasterBuilder.Data.DBFunctions.FindNodeByKey(tableName, treeTables.Nodes);
                // An unknown table leaves the selection unchanged and raises no event.
                if (node == null)
                    { return; }
                treeTables.SelectedNode = node;
                treeTables.Focus();

                TableSelected(treeTables, new TableSelectedEventArgs(treeTables.SelectedNode.Text, treeTables.SelectedNode.Name));
            }
        }

        /// <summary>
        /// Reads all tables from the Menu database
        /// </summary>
        private void LoadTree(Connection connection)
        {
            string tableSelector = string.Empty;
            string validWhereClause = string.Empty;
            string tableQuery = string.Empty;
            string[] readStatement = new string[6];
            int[] progNumber = new int[2];
            string[] progLevelCharacter = new string[2];

            const string TABLE_QUERY_FIELDS = "Menu_1,Menu_2,Menu_3,MnuDsc,CanDsc";
            const string TABLE_QUERY = " WHERE RptMnu = 1";
            tableSelector = TABLE_QUERY_FIELDS;
            validWhereClause = TABLE_QUERY;

            // The ordering by menu_1, menu_2, menu_3 puts each parent row before its children,
            // which the node-building loop below relies on.
            tableQuery = "Select " + tableSelector + " From MnuDat" + validWhereClause + " Order By mnudat.menu_1,mnudat.menu_2,mnudat.menu_3";

            RowData rowData = connection.ReadData(tableQuery);
            List<string> fieldData = rowData.GetFieldData();

            int[] menuLevel = new int[0];
            int[] progNumber1 = new int[0];
            int[] progNumber2 = new int[0];
            int[] progNumber3 = new int[0];
            string[] progLevel = new string[0];
            string[] menuLevelDescription = new string[0];

            int indexCounter = 0;

            foreach (var data in fieldData)
            {
                // Positions 1 to 3 are read as the three menu numbers, and 4 and 5 as the
                // description pair.
                readStatement = MBString.ConvertToStringArray(data);
                int menu = (int)MBString.Str_Num_Val(readStatement[1]);
                int menu2 = (int)MBString.Str_Num_Val(readStatement[2]);
                int menu3 = (int)MBString.Str_Num_Val(readStatement[3]);

                // Incremented before use, so the arrays are 1-based: slot 0 stays unused and the
                // upper bound equals the row count.
                indexCounter++;
                Array.Resize(ref menuLevel, indexCounter + 1);
                Array.Resize(ref progNumber1, indexCounter + 1);
                Array.Resize(ref progNumber2, indexCounter + 1);
                Array.Resize(ref progNumber3, indexCounter + 1);
                Array.Resize(ref progLevel, indexCounter + 1);
                Array.Resize(ref menuLevelDescription, indexCounter + 1);

                //Concatenate Hierarchical number with description
                string concatenatedDescription = string.Empty;

                // Display prefix by depth, e.g. menus 3,2,5 give "3-2-5 ", 3,2,0 give "3-2 " and
                // 3,0,0 give "3-".
                if (menu3 > 0)
                    { concatenatedDescription = menu.ToString() + "-" + menu2.ToString() + "-" + menu3.ToString() + " "; }
                else if (menu2 > 0)
                    {concatenatedDescription = menu.ToString() + "-" + menu2.ToString() + " ";}
                else
                    {concatenatedDescription = menu.ToString() + "-" ;}

                menuLevelDescription[indexCounter] = concatenatedDescription + DBFunctions.GetUserDefOrLocalizedDataIfExists(readStatement[4], string.Empty, readStatement[5]);

                progNumber1[indexCounter] = menu;
                progNumber2[indexCounter] = menu2;
                progNumber3[indexCounter] = menu3;

                // Level 0 is a top menu (menu 2 is zero), level 1 a submenu (menu 3 is zero),
                // level 2 a third-level entry.
                if (MBString.Str_Num_Val(readStatement[2]) == 0)
                    { menuLevel[indexCounter] = 0; }
                else if (MBString.Str_Num_Val(readStatement[3]) == 0)
                    { menuLevel[indexCounter] = 1; }
                else
                    { menuLevel[indexCounter] = 2; }

                // Always the full triple, e.g. "3-2-0", so each menu position gets a distinct key
                // such as "X3-2-0".
                progLevel[indexCounter] = (menu.ToString() + "-" + menu2.ToString()) + "-" + menu3.ToString();
            }

            string Key0 = string.Empty;
            string Key1 = string.Empty;
            string Key2 = string.Empty;
            object newNode = null;

            // Key0 and Key1 hold the most recent top-level and submenu keys, so each row attaches
            // under the last parent read before it.
            for (indexCounter = 1; indexCounter <= menuLevel.GetUpperBound(0); indexCounter++)
            {
                switch (menuLevel[indexCounter])
                {
                    case 0:
                        Key0 = "X" + (progLevel[indexCounter].Trim());
                        newNode = treeTables.Nodes.Add(Key0, menuLevelDescription[indexCounter]);
                        break;
                    case 1:
                        Key1 = "X" + (progLevel[indexCounter].Trim());
                        newNode = treeTables.Nodes.Find(Key0, true)[0].Nodes.Add(Key1, menuLevelDescription[indexCounter]);
                        // Tables are attached only under level-1 and level-2 nodes; top-level
                        // nodes hold submenus only.
                        AddTreeBranch(progNumber1[indexCounter], progNumber2[indexCounter], progNumber3[indexCounter], Key1, menuLevelDescription[indexCounter]);
                        break;
                    default:
                        Key2 = "X" + (progLevel[indexCounter].Trim());
                        newNode = treeTables.Nodes.Find(Key1, true)[0].Nodes.Add(Key2, menuLevelDescription[indexCounter]);
                        AddTreeBranch(progNumber1[indexCounter], progNumber2[indexCounter], progNumber3[indexCounter], Key2, menuLevelDescription[indexCounter]);
                        break;
                }

            } 
        }
        /// <summary>
        /// Collects the tables whose report menu numbers equal this menu's triple, drops repeated
        /// names and tables GateKeeper refuses, and adds them under parentKey sorted by
        /// description. Each table node is keyed by table name with the description as text, so it
        /// has no "X" prefix.
        /// </summary>
        private void AddTreeBranch(int menu1, int menu2, int menu3, string parentKey, string menuLevelDescription)
        {
            string[] strSeg = new string[3];
            string subMenu_tblName = string.Empty;
            string subMenu_tblDesc = string.Empty;


            var tblNameAndDesc = from tableFields in MiddleMan.fieldProps
                                 where tableFields.Value.RptMn1 == menu1 && tableFields.Value.RptMn2 == menu2 && tableFields.Value.RptMn3 == menu3 && tableFields.Value.TblNme != "mscfld"
                                 select new { TblNme = tableFields.Value.TblNme, TblDsc = tableFields.Value.TblDsc };

            //Since more than one table might share the same menu, we'll
            //put the table names in a dictionary collection.  Dictionaries
            //are a list of key/value pairs that are unique.  If there is a duplicate key
            //in the list, an exception will be thrown.
            Dictionary<string, string> tblList = new Dictionary<string, string>();
            foreach (var tblInfo in tblNameAndDesc)
            {
                //Check for duplicate table names and Gatekeeper access
                if (!(tblList.ContainsKey(tblInfo.TblNme)) &&
                    GateKeeper.GK_Lod_Obj((int)GateKeeper.Gk_Objs.fReports, tblInfo.TblNme, 0, string.Empty))
                {
                    tblList.Add(tblInfo.TblNme, tblInfo.TblDsc);
                }
            }

            //Since we can't sort the Dictionary, we'll use a sorted list and reverse the key and the value
            SortedList<string, string> sortedTblList = new SortedList<string, string>();
            // Swapping key and value sorts the tables by description. The table name is appended
            // to the key so that tables sharing a description under one menu stay distinct.
            foreach (KeyValuePair<string, string> item in tblList)
            {
                sortedTblList.Add(item.Value + "\t" + item.Key, item.Key);
            }

            foreach (KeyValuePair<string, string> item in sortedTblList)
            {
                // item.Value is the table name; the description for the node text is looked up in
                // tblList.
                treeTables.Nodes.Find(parentKey, true)[0].Nodes.Add(item.Value, tblList[item.Value]);
            }
        }
        private void chkListAll_CheckedChanged(Object sender, EventArgs e)
        {
            // A connection is opened for each toggle and disposed at the end; only the tree
            // rebuild uses it.
            using (var dbConnection = VELNENIX.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                this.Cursor = Cursors.WaitCursor;
                if (chkListAll.Checked)
                {
                    this.IsCheckedListAllTables = true;

                    label1.Text = "Tables by Name";
                    ListAllTables();
                }
                else
                {
                    this.IsCheckedListAllTables = false;

                    label1.Text = "Tables by Menu";
                    this.BuildTableTree(dbConnection);
                }
                // Raised after the view has switched, so handlers see the updated
                // IsCheckedListAllTables.
                ListAllCheckChanged(sender, new ListAllCheckChangedEventArgs());
                this.Cursor = Cursors.Default;

            }
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged, and with it the switch to list mode, only when
        /// the box was unchecked.
        /// </summary>
        public void CheckListAllTables()
        {
            this.chkListAll.Checked = true;
        }

        private void lstTables_Click(Object sender, EventArgs e)
        {
            // With no subscriber, IsValidSelection is left unchanged.
            if (this.TableSelected != null)
            {
                IsValidSelection = true;
                TableSelected(sender, new TableSelectedEventArgs(lstTables.Text, ""));
            }
        }
        
        private void treeTables_Resize(System.Object sender, System.EventArgs e)
        {
            // Keeps the list exactly over the tree, so toggling views shows no shift.
            lstTables.Height = treeTables.Height;
            lstTables.Width = treeTables.Width;
            lstTables.Top = treeTables.Top;
            lstTables.Left = treeTables.Left;
        }

        private void treeTables_AfterSelect(Object sender, TreeViewEventArgs e)
        {
            // Menu nodes carry "X"-prefixed keys and are rejected. Nodes with an empty key are
            // rejected too, except the keyless "Calculated Fields" node added by BuildTableTree.
            if (e.Node.Name.StartsWith("X") || (e.Node.Name == "" && e.Node.Text != "Calculated Fields"))
            {
                IsValidSelection = false;
                InvalidTableSelected(sender, new InvalidTableSelectedEventArgs());
            }
            else
            {
                if (this.TableSelected != null)
                {
                    IsValidSelection = true;
                    TableSelected(sender, new TableSelectedEventArgs(e.Node.Text, e.Node.Name));
                }
            }
        }
        private void lstTables_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            int Shift = (int)eventArgs.KeyData / 0x10000;

            // Enter is forwarded only for the primary picker and only when a handler is attached.
            if (this.isPrimaryTablePicker && this.ReturnKeyKeyDown != null && KeyCode == (int)Keys.Enter)
            {
                this.ReturnKeyKeyDown(sender, new ReturnKeyKeyDownEventArgs());
            }
        }
        private void treeTables_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            int Shift = (int)eventArgs.KeyData / 0x10000;

            if (this.isPrimaryTablePicker && this.ReturnKeyKeyDown != null && KeyCode == (int)Keys.Enter)
            {
                this.ReturnKeyKeyDown(sender, new ReturnKeyKeyDownEventArgs());
            }
        }
        private void lstTables_MouseDoubleClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Double-clicks are forwarded under the same primary-picker rule as Enter.
            if (this.isPrimaryTablePicker && this.DoubleClickList != null)
            {
                this.DoubleClickList(sender, new DoubleClickListEventArgs());
            }
        }
        private void treeTables_MouseDoubleClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.isPrimaryTablePicker && this.DoubleClickList != null)
            {
                this.DoubleClickList(sender, new DoubleClickListEventArgs());
            }
        }
        private void TablePicker_Resize(System.Object sender, System.EventArgs e)
        {
            this.SetCheckBoxPosition();
        }

        /// <summary>
        /// Moves the checkbox under the label when the control is too narrow to fit both on one
        /// row, and moves it back when there is room. It waits until the control and its parent
        /// form (cast to VbxForm) have loaded.
        /// </summary>
        public void SetCheckBoxPosition()
        {
            if (chkListAll.Visible && hasControlLoaded)
            {
                if (!((VbxForm)this.ParentForm).HasLoaded)
                    { return; }

                if (!chkListAll.Checked)
                {
                    label1.Text = "Tables by Menu";
                }

                //Move is too narrow, move checkbox to new location
                if (this.Width < label1.Left + label1.Width + chkListAll.Width + 10)
                {
                    if (isCheckBoxIsOnRight)
                    {
                        // The checkbox sits one checkbox height below the label top. Both views
                        // move down and shrink by that height plus 2 (19 pixels for the designer
                        // height of 17).
                        chkListAll.Top = label1.Top + chkListAll.Height;
                        chkListAll.Left = lstTables.Left;
                        chkListAll.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                        chkListAll.AutoEllipsis = true;

                        lstTables.Top = lstTables.Top + chkListAll.Height + 2;
                        lstTables.Height = lstTables.Height - (chkListAll.Height + 2);
                        treeTables.Top = treeTables.Top + chkListAll.Height + 2;
                        treeTables.Height = treeTables.Height - (chkListAll.Height + 2);

                        this.isCheckBoxIsOnRight = false;

                    }
                }
                //Move is wide enough, move checkbox to right side
                else
                {
                    if (isCheckBoxIsOnRight == false)
                    {
                        // These steps reverse the narrow layout exactly, so repeated switches do
                        // not drift the views. With the designer sizes, Left becomes 263 - 122 + 6
                        // = 147.
                        chkListAll.Top = label1.Top - 1;
                        chkListAll.Left = this.Width - chkListAll.Width + 6;
                        chkListAll.Anchor = AnchorStyles.Right | AnchorStyles.Top;
                        chkListAll.AutoEllipsis = false;

                        lstTables.Top = lstTables.Top - (chkListAll.Height + 2);
                        lstTables.Height = lstTables.Height + chkListAll.Height + 2;
                        treeTables.Top = treeTables.Top - (chkListAll.Height + 2);
                        treeTables.Height = treeTables.Height + chkListAll.Height + 2;

                        this.isCheckBoxIsOnRight = true;
                    }
                }
            }
        }
        #endregion

        #region Designer Generated Code

        // Overrides dispose to clean up the component list.

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        public System.Windows.Forms.ListBox lstTables;
        private System.Windows.Forms.CheckBox chkListAll;
        private System.Windows.Forms.Label label1;

        public System.Windows.Forms.TreeView treeTables;

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.lstTables = new System.Windows.Forms.ListBox();
            this.chkListAll = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.treeTables = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            //'
            //'lstTables
            //'
            this.lstTables.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right);
            this.lstTables.BackColor = System.Drawing.SystemColors.Window;
            this.lstTables.Cursor = Cursors.Default;
            this.lstTables.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstTables.IntegralHeight = false;
            this.lstTables.Location = new System.Drawing.Point(0, 23);
            this.lstTables.Margin = new System.Windows.Forms.Padding(0);
            this.lstTables.Name = "lstTables";
            this.lstTables.RightToLeft = RightToLeft.No;
            this.lstTables.Size = new System.Drawing.Size(263, 59);
            this.lstTables.Sorted = true;
            this.lstTables.TabIndex = 1;
            this.lstTables.Visible = false;
            this.lstTables.Click += (sender, e) => lstTables_Click(sender, e);
            this.lstTables.KeyDown += (sender, eventArgs) => lstTables_KeyDown(sender, eventArgs);
            this.lstTables.MouseDoubleClick += (sender, e) => lstTables_MouseDoubleClick(sender, e);
            //'
            //'chkListAll
            //'
            this.chkListAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkListAll.AutoSize = true;
            this.chkListAll.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkListAll.Location = new System.Drawing.Point(146, 5);
            this.chkListAll.Name = "chkListAll";
            this.chkListAll.Size = new System.Drawing.Size(122, 17);
            this.chkListAll.TabIndex = 2;
            this.chkListAll.Text = "List Tables by Name";
            this.chkListAll.UseVisualStyleBackColor = true;
            this.chkListAll.Visible = false;
            this.chkListAll.CheckedChanged += (sender, e) => chkListAll_CheckedChanged(sender, e);

            //'
            //'Label1
            //'
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Cursor = Cursors.Default;
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(-2, 6);
            this.label1.Name = "label1";
            this.label1.RightToLeft = RightToLeft.No;
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 49;
            this.label1.Text = "Tables";
            //'
            //'treeTables
            //'
            this.treeTables.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right;
            this.treeTables.HideSelection = false;
            this.treeTables.Indent = 18;
            this.treeTables.Location = new System.Drawing.Point(0, 23);
            this.treeTables.Margin = new System.Windows.Forms.Padding(0);
            this.treeTables.Name = "treeTables";
            this.treeTables.Size = new System.Drawing.Size(263, 88);
            this.treeTables.TabIndex = 0;
            this.treeTables.AfterSelect += (sender, eventArgs) => treeTables_AfterSelect(sender, eventArgs);
            this.treeTables.KeyDown += (sender, eventArgs) => treeTables_KeyDown(sender, eventArgs);
            this.treeTables.MouseDoubleClick += (sender, eventArgs) => treeTables_MouseDoubleClick(sender, eventArgs);
            this.treeTables.Resize += (sender, e) => treeTables_Resize(sender, e);
            //'
            //'TablePicker
            //'
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.lstTables);
            this.Controls.Add(this.treeTables);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkListAll);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TablePicker";
            this.Size = new System.Drawing.Size(263, 112);
            this.Load += (sender, e) => TablePicker_Load(sender, e);
            this.Resize += (sender, e) => TablePicker_Resize(sender, e);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

}
