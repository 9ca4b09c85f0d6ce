/*
 * A dialog that lists the tagged takeoff rows of one job. The caller fills it with PopulateList,
 * shows it, and reads the results after it closes. GoToID holds the ID of the row the user chose
 * to jump to, or is empty if the Close button was used. Removed collects the IDs of the tags the
 * user removed. Removed is created in the Load handler, so the Remove button only works after the
 * form has loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    public class RowTagsGrid : VbxForm
    {
        private decimal JobNumber;
        private IContainer components;
        private MbListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Button btnClose;
        private ColumnHeader columnHeader5;
        private Button btnRemove;
        private Button btnGoTo;
        private ToolTip toolTip1;
        public string GoToID { get; set; }
        public List<string> Removed { get; set; }

        public RowTagsGrid(decimal jobNumber)
        {
            JobNumber = jobNumber;
            InitializeComponent();
        }

        private void RowTagsGrid_Load(object sender, EventArgs e)
        {
            FormManager.Frm_Frm_Lod_Lite(this);
            Text += " for Job# " + JobNumber.ToString();
            // Each load starts with an empty Removed list, so it only reports removals from this
            // showing.
            Removed = new List<string>();
            FormManager.Frm_Frm_Dft(this);
            FormManager.Frm_Set_MinimumFormSize(this);
        }

        private void RowTagsGrid_FormClosed(object sender, FormClosedEventArgs e)
        {
            FormManager.Frm_Sve_Dft(this);
        }

        internal void PopulateList(List<TaggedRow> selectedRows)
        {
            // LINQ OrderBy is stable, so each later sort keeps the order of the earlier one. The
            // result is sorted by BidItem, then Phase, then VisibleGridRowNum. For example, rows
            // with bid item 2 come before rows with bid item 3, whatever their phase.
            List<TaggedRow> rows = selectedRows.OrderBy(o => o.VisibleGridRowNum).ToList().OrderBy(o => o.Phase).ToList().OrderBy(o => o.BidItem).ToList();
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach(var item in rows)
                {
                    // Deleted rows are skipped, and so are rows that have no note text.
                    if (item.IsDeleted == false && !string.IsNullOrEmpty(item.Note))
                    {
                        var biditmo = new Dictionary<string, string>();
                        biditmo.Add("recnum", JobNumber.ToString());
                        biditmo.Add("itmnum", item.BidItem.ToString());

                        var phaseo = new Dictionary<string, string>();
                        phaseo.Add("recnum", JobNumber.ToString());
                        phaseo.Add("phsnum", item.Phase.ToString());

                        // The item name is looked up by job number plus item number, and the phase
                        // name by job number plus phase number, both over the one shared
                        // connection.
                        var ditem = new ListViewItem(item.BidItem.ToString() + " - " + MiddleMan.GetField(connection, "biditm", "itmnme", biditmo));
                        ditem.SubItems.Add(item.Phase.ToString() + " - " + MiddleMan.GetField(connection, "jobphs", "phsnme", phaseo));
                        ditem.SubItems.Add(item.Description);
                        ditem.SubItems.Add(item.Note);
                        // The row ID goes into sub-item index 4, under the zero-width Guid column.
                        // SetReturnGuid and btnRemove_Click both read it from that index.
                        ditem.SubItems.Add(item.ID);
                        listView1.Items.Add(ditem);
                    }
                }
            }
        }

        private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Go to works on exactly one selected row, while Remove works on one or more.
            btnGoTo.Enabled = (listView1.SelectedItems.Count == 1);
            btnRemove.Enabled = (listView1.SelectedItems.Count > 0);
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            SetReturnGuid();
        }

        private void btnGoTo_Click(object sender, EventArgs e)
        {
            SetReturnGuid();
        }

        private void SetReturnGuid()
        {
            // A double-click with nothing selected leaves the dialog open.
            if (listView1.SelectedItems.Count == 0) { return; }
            GoToID = listView1.Items[listView1.SelectedIndices[0]].SubItems[4].Text;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Clearing GoToID tells the caller that no row was chosen.
            GoToID = string.Empty;
            Close();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // The loop runs backwards so that removing an item does not shift the lower selected
            // indices that are still to be read.
            for(int i = listView1.SelectedItems.Count - 1; i >= 0; i--)
            {
                Removed.Add(listView1.Items[listView1.SelectedIndices[i]].SubItems[4].Text);
                listView1.SelectedItems[i].Remove();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RowTagsGrid));
            listView1 = new MbListView(components);
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            columnHeader2 = new System.Windows.Forms.ColumnHeader();
            columnHeader3 = new System.Windows.Forms.ColumnHeader();
            columnHeader5 = new System.Windows.Forms.ColumnHeader();
            columnHeader4 = new System.Windows.Forms.ColumnHeader();
            btnClose = new Button();
            btnRemove = new Button();
            btnGoTo = new Button();
            toolTip1 = new ToolTip(components);
            SuspendLayout();

            listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView1.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3, columnHeader5, columnHeader4 });
            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            listView1.HideSelection = false;
            listView1.IsDoubleBuffered = false;
            listView1.LabelEdit = true;
            listView1.Location = new Point(20, 20);
            listView1.Name = "listView1";
            listView1.ShowGroups = false;
            listView1.Size = new Size(770, 232);
            listView1.TabIndex = 0;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.View = View.Details;
            listView1.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(listView1_ItemSelectionChanged);
            listView1.DoubleClick += new EventHandler(listView1_DoubleClick);

            columnHeader1.Text = "Bid Item";
            columnHeader1.Width = 150;
            columnHeader2.Text = "Phase";
            columnHeader2.Width = 150;
            columnHeader3.Text = "Description";
            columnHeader3.Width = 300;
            columnHeader5.DisplayIndex = 4;
            columnHeader5.Text = "Tag Note";
            columnHeader5.Width = 300;
            columnHeader4.DisplayIndex = 3;
            columnHeader4.Text = "Guid";
            columnHeader4.Width = 0;

            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.BackColor = SystemColors.Control;
            btnClose.Cursor = Cursors.Default;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.ForeColor = SystemColors.ControlText;
            btnClose.Location = new Point(711, 271);
            btnClose.Name = "btnClose";
            btnClose.RightToLeft = RightToLeft.No;
            btnClose.Size = new Size(80, 25);
            btnClose.TabIndex = 3;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnCancel_Click);

            btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnRemove.BackColor = SystemColors.Control;
            btnRemove.Cursor = Cursors.Default;
            btnRemove.Enabled = false;
            btnRemove.ForeColor = SystemColors.ControlText;
            btnRemove.Location = new Point(111, 271);
            btnRemove.Name = "btnRemove";
            btnRemove.RightToLeft = RightToLeft.No;
            btnRemove.Size = new Size(80, 25);
            btnRemove.TabIndex = 2;
            btnRemove.Text = "Remove";
            toolTip1.SetToolTip(btnRemove, "Remove the selected row tag(s)");
            btnRemove.UseVisualStyleBackColor = true;
            btnRemove.Click += new EventHandler(btnRemove_Click);

            btnGoTo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnGoTo.BackColor = SystemColors.Control;
            btnGoTo.Cursor = Cursors.Default;
            btnGoTo.Enabled = false;
            btnGoTo.ForeColor = SystemColors.ControlText;
            btnGoTo.Location = new Point(19, 271);
            btnGoTo.Name = "btnGoTo";
            btnGoTo.RightToLeft = RightToLeft.No;
            btnGoTo.Size = new Size(88, 25);
            btnGoTo.TabIndex = 1;
            btnGoTo.Text = "Go to Row";
            toolTip1.SetToolTip(btnGoTo, "Go to the selected tag's row in the Takeoff");
            btnGoTo.UseVisualStyleBackColor = true;
            btnGoTo.Click += new EventHandler(btnGoTo_Click);

            AutoScaleMode = AutoScaleMode.None;
            CancelButton = btnClose;
            ClientSize = new Size(812, 315);
            Controls.Add(btnGoTo);
            Controls.Add(btnRemove);
            Controls.Add(listView1);
            Controls.Add(btnClose);
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(500, 240);
            Name = "RowTagsGrid";
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "Takeoff Row Tags";
            FormClosed += new FormClosedEventHandler(RowTagsGrid_FormClosed);
            Load += new EventHandler(RowTagsGrid_Load);
            ResumeLayout(false);
        }
    }
}
