/*
 * Displays checkable rows in a dialog and returns DialogResult.OK only when OK is pressed. Cancel
 * and Escape close it without that result. Callers fill List1 and set the public options before
 * Load, which reads them once to show optional buttons and size the list. Clicking a column header
 * drives a shared sorter whose date or numeric mode comes from DateColumns and NumericColumns.
 * Rows tagged "DISABLED" are greyed, skipped by Select All and kept from being checked. "Use Menu
 * Security" checks each row whose ledger source the GLSourceSecurityGroup can reach through
 * GroupHasAccessToMenu and HasGroupAccessToField.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NorveTor.Controls;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

#endregion

namespace ZalriRix.MasterBuilder.Forms.Common
{
    internal class ListViewForm : VbxForm
    {
        /// <summary>
        /// Installed as List1's ListViewItemSorter by the constructor; List1_ColumnClick changes
        /// its column, order and mode, then calls Sort.
        /// </summary>
        private ListViewColumnSorter lvwColumnSorter;
        /// <summary>
        /// Read only in Load, so setting it after the form loads has no effect.
        /// </summary>
        public bool ShowSelectAllClearAllButtons = false;
        public bool ShowDefaultMenuSecurityButton = true;
        /// <summary>
        /// Group that the security button evaluates; that button appears only if this is above 0
        /// and both flags above are true.
        /// </summary>
        public int GLSourceSecurityGroup = 0;
        /// <summary>
        /// Column indexes checked on every header click to choose date comparison.
        /// </summary>
        public List<int> DateColumns = new List<int>();
        public List<int> NumericColumns = new List<int>();
        /// <summary>
        /// Looked up by Source against the number parsed from each row's text; rows without a match
        /// are left alone by the security button.
        /// </summary>
        public List<LedgerSource> LedgerSources = new List<LedgerSource>();

        /// <summary>
        /// Captured in Load and used by Shown and Resize to rebuild the title for the current
        /// width.
        /// </summary>
        private string formBasicCaption = string.Empty;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public ZalriRix.MasterBuilder.CodePort.Controls.MbListView List1;
        public System.Windows.Forms.Button cmd_Cancel;
        public System.Windows.Forms.Button cmd_OK;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Panel pnlSelectAllClearAllButtons;
        public System.Windows.Forms.Button btnSelectAll;
        public System.Windows.Forms.Button btnClearAll;
        public System.Windows.Forms.Button btnDefaultMenuSecurity;

        public ListViewForm()
        {
            InitializeComponent();
            lvwColumnSorter = new ListViewColumnSorter();
            List1.ListViewItemSorter = lvwColumnSorter;
        }

        #region Event Handlers

        private void ListViewForm_Load(Object eventSender, EventArgs eventArgs)
        {
            formBasicCaption = this.Text;
            FormManager.Frm_Frm_Lod_Lite(this, false, false);

            if (ShowSelectAllClearAllButtons)
            {
                pnlSelectAllClearAllButtons.Visible = true;
                btnSelectAll.Visible = true;
                btnClearAll.Visible = true;
                // Moves the list below the now-visible button strip so the strip does not cover
                // it.
                List1.Top = pnlSelectAllClearAllButtons.Bottom;

                if (ShowDefaultMenuSecurityButton && GLSourceSecurityGroup > 0)
                {
                    btnDefaultMenuSecurity.Visible = true;
                }
            }

            // With designer values, width is 253 + 195 - 17 - 1 = 430, and height is 339 - (17 +
            // 17) + 5 = 310, or 280 when the list starts at 47 under the strip.
            List1.Width = buttonPanel.Left + cmd_Cancel.Right - List1.Left - 1;
            List1.Height = buttonPanel.Top - (List1.Top + List1.Left) + cmd_OK.Top;
            FormManager.Frm_Frm_Dft(this);
            this.WindowState = FormManager.GetDefaultWindowState(this);
        }

        private void ListViewForm_Closed(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Unl_Glb(this);
        }

        private void ListViewForm_Activated(Object eventSender, EventArgs eventArgs)
        {
            // A -1 flag is consumed once and reset to 0; activation has no other effect in either
            // case.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }
        }

        private void ListViewForm_KeyPress(Object sender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Escape (27) sends Alt+F4, closing the form as the close box would, without setting
            // DialogResult.
            if (KeyAscii == 27)
            {
                KeyAscii = 0;
                SendKeys.Send("%{F4}");
                eventArgs.Handled = true;
            }
        }

        private void cmd_OK_Click(Object eventSender, EventArgs eventArgs)
        {
            // Only OK sets this result; Cancel leaves the default, so callers test for OK.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void cmd_Cancel_Click(Object eventSender, EventArgs eventArgs)
        {
            Close();
        }

        private void List1_ColumnClick(System.Object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Both modes are reset on every click, before the direction is chosen, so they always
            // match the clicked column.
            lvwColumnSorter.IsDateColumn = DateColumns.Contains(e.Column);
            lvwColumnSorter.IsNumericColumn = NumericColumns.Contains(e.Column);

            // Determine if the clicked column is already the column that is being sorted.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.OrderOfSort == System.Windows.Forms.SortOrder.Ascending)
                {
                    lvwColumnSorter.OrderOfSort = System.Windows.Forms.SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorter.OrderOfSort = System.Windows.Forms.SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.OrderOfSort = System.Windows.Forms.SortOrder.Ascending;
            }

            List1.Sort();
        }

        public void DoInitialSort(int column)
        {
            // A click on the current sort column reverses it, so another column is clicked first.
            // Example: column 2 clicks 0 and then 2, giving 2 ascending; column 0 uses 1 as the
            // other. With one column nothing is sorted.
            if (List1.Columns.Count > 1)
            {
                if (column == 0)
                {
                    // Click another column first so the requested column is always sorted ascending.
                    List1_ColumnClick(List1, new ColumnClickEventArgs(1));
                    List1_ColumnClick(List1, new ColumnClickEventArgs(column));
                }
                else
                {
                    List1_ColumnClick(List1, new ColumnClickEventArgs(0));
                    List1_ColumnClick(List1, new ColumnClickEventArgs(column));
                }
            }
        }

        private void ListViewForm_Resize(object sender, EventArgs e)
        {
            // The title is shortened or restored to fit the new width, using the caption saved in
            // Load.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, Font, ControlBox, MinimizeBox,
                MaximizeBox);
        }

        private void ListViewForm_Shown(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, Font, ControlBox, MinimizeBox,
                MaximizeBox);

            foreach (ListViewItem item in List1.Items)
            {
                // Only an exact "DISABLED" tag string greys the row; other tags are left alone.
                if (item.Tag != null && item.Tag.ToString() == "DISABLED")
                {
                    item.ForeColor = Color.Gray;
                }
            }
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in List1.Items)
            {
                // Disabled rows keep their current state, whether checked or not.
                if (item.Tag == null || item.Tag.ToString() != "DISABLED")
                {
                    item.Checked = true;
                }
            }
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in List1.CheckedItems)
            {
                item.Checked = false;
            }
        }

        private void btnDefaultMenuSecurity_Click(object sender, EventArgs e)
        {
            List<MenuLevelSecurityGroup> menuLevelSecurityGroups = null;
            // One connection serves both security lookups; the rows are updated from the in-memory
            // results.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                menuLevelSecurityGroups =
                 Security.GetSecurityGroupsForAllMenus(connection);

                Dictionary<String, String> fieldLevelSecurityGroups =
                    Security.GetSecurityGroupsForAllFields(connection);

                foreach (ListViewItem item in List1.Items)
                {
                    int glSource = (int)MBString.Str_Num_Val(item.Text); //using Str_Num_Val because LedgerSource can be more than 2 characters long

                    LedgerSource source = LedgerSources.Find(x => x.Source == glSource);

                    if (source != null)
                    {
                        #region Menu-Based Security

                        // Menu access is tested first; failing it unchecks the row without any
                        // field check.
                        bool hasMenuAccess = GroupHasAccessToMenu(GLSourceSecurityGroup, menuLevelSecurityGroups, source.MenuLevel1, source.MenuLevel2, source.MenuLevel3);

                        if (hasMenuAccess)
                        {
                            #endregion

                            #region Field-Based Security

                            bool hasFieldAccess = true;
                            List<string> tableDotFields = new List<string>();

                            // Each case lists mscfld keys that must also allow the group; sources
                            // with no keys depend on menu access alone.
                            switch (glSource)
                            {
                                case 4: //AP Invoices
                                    tableDotFields.Add("mscfld.14000a");
                                    tableDotFields.Add("mscfld.14000b");
                                    break;
                                case 6: //A/R Invoices
                                    tableDotFields.Add("mscfld.31100a");
                                    tableDotFields.Add("mscfld.31100b");
                                    break;
                                case 7: //Fixed Asset Purchases
                                    tableDotFields.Add("mscfld.37000d");
                                    break;
                                case 8: //Fixed Asset Disposals
                                    tableDotFields.Add("mscfld.39000d");
                                    break;
                                case 12: //CM Bank Transactions
                                    tableDotFields.Add("mscfld.46000a");
                                    tableDotFields.Add("mscfld.46000b");
                                    break;
                                case 17: //Payroll Transactions
                                    tableDotFields.Add("mscfld.55100a");
                                    break;
                                case 22: //CM Bank Transfers
                                    tableDotFields.Add("mscfld.11200i");
                                    tableDotFields.Add("mscfld.11200j");
                                    tableDotFields.Add("mscfld.11200k");
                                    tableDotFields.Add("mscfld.11200l");
                                    break;
                                case 5: //AP Checks
                                case 9: //A/R Cash Receipts
                                case 10: //Inventory Transasctions
                                case 11: //Bill Advises
                                    break;
                                default:
                                    break;
                            }

                            // With no keys, field access stays true.
                            if (tableDotFields.Count > 0)
                            {
                                hasFieldAccess = HasGroupAccessToField(fieldLevelSecurityGroups, tableDotFields);
                            }


                            #endregion

                            item.Checked = hasFieldAccess;
                        }
                        else
                        {
                            item.Checked = false;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Filters entries for mnu1 at level 1, then mnu1/mnu2 at level 2, then the full path at
        /// level 3, returning false at the first level whose entries exclude the group. Example:
        /// level-1 groups {2,5} reject group 3; group 5 with no level-2 or level-3 entries passes.
        /// </summary>
        private bool GroupHasAccessToMenu(int group, List<MenuLevelSecurityGroup> menuLevelSecurityGroups, int mnu1, int mnu2, int mnu3)
        {
            //Each menu level that has security groups assigned must include the group.
            bool hasMenuAccess = false;

            List<int> level1Groups = new List<int>();
            var menu1Groups = menuLevelSecurityGroups.Where(menuGroup =>
            menuGroup.MenuLevel1 == mnu1 &&
            menuGroup.MenuLevel2 == 0 &&
            menuGroup.MenuLevel3 == 0);

            foreach (var menu1Group in menu1Groups)
            {
                level1Groups.Add(menu1Group.SecurityGroup);
            }

            if (level1Groups.Count > 0)
            {
                if (!level1Groups.Contains(group))
                {
                    return false;
                }
                else
                {
                    hasMenuAccess = true;
                }
            }
            else
            {
                hasMenuAccess = true;
            }

            // A zero mnu2 means the menu has no second level, so that check is skipped; the same
            // holds for mnu3 below.
            if (mnu2 != 0)
            {
                //search for level 2 
                List<int> level2Groups = new List<int>();
                var menu2Groups = menuLevelSecurityGroups.Where(menuGroup =>
                menuGroup.MenuLevel1 == mnu1 &&
                menuGroup.MenuLevel2 == mnu2 &&
                menuGroup.MenuLevel3 == 0);

                foreach (var menu2Group in menu2Groups)
                {
                    level2Groups.Add(menu2Group.SecurityGroup);
                }

                if (level2Groups.Count > 0)
                {
                    if (!level2Groups.Contains(group))
                    {
                        return false;
                    }
                    else
                    {
                        hasMenuAccess = true;
                    }
                }
                else
                {
                    hasMenuAccess = true;
                }
            }

            if (mnu3 != 0)
            {
                //search for level 3
                List<int> level3Groups = new List<int>();

                var menu3Groups = menuLevelSecurityGroups.Where(menuGroup =>
               menuGroup.MenuLevel1 == mnu1 &&
               menuGroup.MenuLevel2 == mnu2 &&
               menuGroup.MenuLevel3 == mnu3);

                foreach (var menu3Group in menu3Groups)
                {
                    level3Groups.Add(menu3Group.SecurityGroup);
                }

                if (level3Groups.Count > 0)
                {
                    if (!level3Groups.Contains(group))
                    {
                        return false;
                    }
                    else
                    {
                        hasMenuAccess = true;
                    }
                }
                else
                {
                    hasMenuAccess = true;
                }
            }

            return hasMenuAccess;
        }

        /// <summary>
        /// Fails on the first listed field whose stored group string is non-empty and lacks the
        /// group wrapped in commas. Example: ",2,5," allows group 5 but rejects 3. Fields absent
        /// from the dictionary, or with empty strings, pass.
        /// </summary>
        private bool HasGroupAccessToField(Dictionary<string, string> fieldLevelSecurityGroups,
            List<string> tableDotFields)
        {
            foreach (String tableDotField in tableDotFields)
            {
                string fieldGroups = string.Empty;

                if (fieldLevelSecurityGroups.TryGetValue(tableDotField, out fieldGroups))
                //If the DEFAULT_Link/DEFAULT_Delink record doesn't exist, then no fields have restrictions, so skip the call
                {
                    if (fieldGroups.Length > 0 &&
                        !fieldGroups.Contains(("," + GLSourceSecurityGroup.ToString() + ",")))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion

        /// <summary>
        /// CurrentValue 0 is Unchecked, so an unchecked disabled row is forced to stay unchecked;
        /// checked disabled rows can still be cleared.
        /// </summary>
        private void List1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.CurrentValue == 0 && List1.Items[e.Index].Tag != null && List1.Items[e.Index].Tag.ToString() == "DISABLED")
            {
                e.NewValue = System.Windows.Forms.CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(Disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// List1 is built in Details view with checkboxes, the OK/Cancel panel is anchored
        /// bottom-right and the select-all strip starts hidden. These sizes are the starting
        /// figures for Load's arithmetic.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            List1 = new ZalriRix.MasterBuilder.CodePort.Controls.MbListView(components);
            cmd_Cancel = new System.Windows.Forms.Button();
            cmd_OK = new System.Windows.Forms.Button();
            buttonPanel = new System.Windows.Forms.Panel();
            pnlSelectAllClearAllButtons = new System.Windows.Forms.Panel();
            btnDefaultMenuSecurity = new System.Windows.Forms.Button();
            btnSelectAll = new System.Windows.Forms.Button();
            btnClearAll = new System.Windows.Forms.Button();
            buttonPanel.SuspendLayout();
            pnlSelectAllClearAllButtons.SuspendLayout();
            SuspendLayout();
            List1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom |
                           System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            List1.BackColor = System.Drawing.SystemColors.Window;
            List1.CheckBoxes = true;
            List1.Cursor = System.Windows.Forms.Cursors.Default;
            List1.ForeColor = System.Drawing.SystemColors.WindowText;
            List1.FullRowSelect = true;
            List1.HideSelection = false;
            List1.IsDoubleBuffered = false;
            List1.Location = new System.Drawing.Point(17, 17);
            List1.Name = "List1";
            List1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            List1.ShowGroups = false;
            List1.Size = new System.Drawing.Size(429, 305);
            List1.TabIndex = 0;
            List1.UseCompatibleStateImageBehavior = false;
            List1.View = System.Windows.Forms.View.Details;
            List1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(List1_ColumnClick);
            List1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(List1_ItemCheck);
            cmd_Cancel.BackColor = System.Drawing.SystemColors.Control;
            cmd_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
            cmd_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            cmd_Cancel.Location = new System.Drawing.Point(115, 5);
            cmd_Cancel.Name = "cmd_Cancel";
            cmd_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmd_Cancel.Size = new System.Drawing.Size(80, 25);
            cmd_Cancel.TabIndex = 13;
            cmd_Cancel.Text = "Cancel";
            cmd_Cancel.UseVisualStyleBackColor = true;
            cmd_Cancel.Click += new System.EventHandler(cmd_Cancel_Click);
            cmd_OK.BackColor = System.Drawing.SystemColors.Control;
            cmd_OK.Cursor = System.Windows.Forms.Cursors.Default;
            cmd_OK.ForeColor = System.Drawing.SystemColors.ControlText;
            cmd_OK.Location = new System.Drawing.Point(33, 5);
            cmd_OK.Name = "cmd_OK";
            cmd_OK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            cmd_OK.Size = new System.Drawing.Size(80, 25);
            cmd_OK.TabIndex = 12;
            cmd_OK.Text = "OK";
            cmd_OK.UseVisualStyleBackColor = true;
            cmd_OK.Click += new System.EventHandler(cmd_OK_Click);
            buttonPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buttonPanel.Controls.Add(cmd_OK);
            buttonPanel.Controls.Add(cmd_Cancel);
            buttonPanel.Location = new System.Drawing.Point(253, 339);
            buttonPanel.Name = "buttonPanel";
            buttonPanel.Size = new System.Drawing.Size(211, 41);
            buttonPanel.TabIndex = 15;
            pnlSelectAllClearAllButtons.Anchor = System.Windows.Forms.AnchorStyles.Top |
                                                 System.Windows.Forms.AnchorStyles.Left |
                                                 System.Windows.Forms.AnchorStyles.Right;
            pnlSelectAllClearAllButtons.Controls.Add(btnDefaultMenuSecurity);
            pnlSelectAllClearAllButtons.Controls.Add(btnSelectAll);
            pnlSelectAllClearAllButtons.Controls.Add(btnClearAll);
            pnlSelectAllClearAllButtons.Location = new System.Drawing.Point(0, 17);
            pnlSelectAllClearAllButtons.Name = "pnlSelectAllClearAllButtons";
            pnlSelectAllClearAllButtons.Size = new System.Drawing.Size(464, 30);
            pnlSelectAllClearAllButtons.TabIndex = 16;
            pnlSelectAllClearAllButtons.Visible = false;
            btnDefaultMenuSecurity.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnDefaultMenuSecurity.BackColor = System.Drawing.SystemColors.Control;
            btnDefaultMenuSecurity.Cursor = System.Windows.Forms.Cursors.Default;
            btnDefaultMenuSecurity.ForeColor = System.Drawing.SystemColors.ControlText;
            btnDefaultMenuSecurity.Location = new System.Drawing.Point(298, 0);
            btnDefaultMenuSecurity.Name = "btnDefaultMenuSecurity";
            btnDefaultMenuSecurity.RightToLeft = System.Windows.Forms.RightToLeft.No;
            btnDefaultMenuSecurity.Size = new System.Drawing.Size(148, 25);
            btnDefaultMenuSecurity.TabIndex = 14;
            btnDefaultMenuSecurity.Text = "Use Menu Security";
            btnDefaultMenuSecurity.UseVisualStyleBackColor = true;
            btnDefaultMenuSecurity.Visible = false;
            btnDefaultMenuSecurity.Click += new System.EventHandler(btnDefaultMenuSecurity_Click);
            btnSelectAll.BackColor = System.Drawing.SystemColors.Control;
            btnSelectAll.Cursor = System.Windows.Forms.Cursors.Default;
            btnSelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
            btnSelectAll.Location = new System.Drawing.Point(16, 0);
            btnSelectAll.Name = "btnSelectAll";
            btnSelectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            btnSelectAll.Size = new System.Drawing.Size(80, 25);
            btnSelectAll.TabIndex = 12;
            btnSelectAll.Text = "Select All";
            btnSelectAll.UseVisualStyleBackColor = true;
            btnSelectAll.Visible = false;
            btnSelectAll.Click += new System.EventHandler(btnSelectAll_Click);
            btnClearAll.BackColor = System.Drawing.SystemColors.Control;
            btnClearAll.Cursor = System.Windows.Forms.Cursors.Default;
            btnClearAll.ForeColor = System.Drawing.SystemColors.ControlText;
            btnClearAll.Location = new System.Drawing.Point(98, 0);
            btnClearAll.Name = "btnClearAll";
            btnClearAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            btnClearAll.Size = new System.Drawing.Size(80, 25);
            btnClearAll.TabIndex = 13;
            btnClearAll.Text = "Clear All";
            btnClearAll.UseVisualStyleBackColor = true;
            btnClearAll.Visible = false;
            btnClearAll.Click += new System.EventHandler(btnClearAll_Click);
            BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(464, 381);
            Controls.Add(pnlSelectAllClearAllButtons);
            Controls.Add(buttonPanel);
            Controls.Add(List1);
            Cursor = System.Windows.Forms.Cursors.Default;
            Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                 0);
            Icon = Resources.ProductIcon;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(320, 240);
            Name = "ListViewForm";
            RightToLeft = System.Windows.Forms.RightToLeft.No;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "List View Form";
            Activated += new System.EventHandler(ListViewForm_Activated);
            Closed += new System.EventHandler(ListViewForm_Closed);
            Load += new System.EventHandler(ListViewForm_Load);
            Shown += new System.EventHandler(ListViewForm_Shown);
            KeyPress += new System.Windows.Forms.KeyPressEventHandler(ListViewForm_KeyPress);
            Resize += new System.EventHandler(ListViewForm_Resize);
            buttonPanel.ResumeLayout(false);
            pnlSelectAllClearAllButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
