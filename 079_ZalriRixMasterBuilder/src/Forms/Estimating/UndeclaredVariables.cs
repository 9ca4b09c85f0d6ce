/*
 * Shows a dialog that lists the undeclared variables found in a takeoff, one line per variable
 * with its bid item, phase and row. Callers fill ErrorData with tab-separated strings and then
 * call PopulateGrid. Clicking a column header sorts the list once through VarListViewItemComparer.
 * A close by the user only hides the form, so the same instance can be shown again with new data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    public class UndeclaredVariables : VbxForm
    {
        /// <summary>
        /// These are the field positions within each tab-separated ErrorData entry. PopulateGrid
        /// needs every entry to hold at least four fields.
        /// </summary>
        private const int NAME = 0, BID = 1, PHASE = 2, ROW = 3;
        private IContainer components = null;
        private MbListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Button buttonClose;
        public Label lblMessage;
        public Label Label3;
        public List<string> ErrorData { get; set; }
        /// <summary>
        /// Captured on load so that Resize and Shown build the displayed title from the base
        /// caption instead of from an already-adjusted Text.
        /// </summary>
        private string formBasicCaption = string.Empty;

        public UndeclaredVariables()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the list from scratch on each call, so repeated calls don't pile up old
        /// entries.
        /// </summary>
        internal void PopulateGrid()
        {
            listView1.Items.Clear();
            foreach (string row in ErrorData)
            {
                string[] vals = row.Split(char.Parse("\t"));
                ListViewItem li = new ListViewItem(vals[NAME]);
                li.SubItems.Add(vals[BID]);
                li.SubItems.Add(vals[PHASE]);
                li.SubItems.Add(vals[ROW]);
                listView1.Items.Add(li);
            }
        }

        /// <summary>
        /// Clearing the sorter right after assigning it keeps the sorted order, and items added or
        /// edited later are not re-sorted.
        /// </summary>
        private void ColumnClick(object o, ColumnClickEventArgs e)
        {
            // Setting the ListViewItemSorter property sorts the items by the clicked column.
            this.listView1.ListViewItemSorter = new VarListViewItemComparer(e.Column);

            this.listView1.ListViewItemSorter = null;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Hide();
        }

        private void listView1_ScrollEvent(object sender, EventArgs e)
        {
            listView1.Refresh();
        }

        /// <summary>
        /// The list height is set so the gap above the close button equals the list's left margin.
        /// With the designer values, Top 144, Left 24 and button Top 325, the height is 157. Size =
        /// MinimumSize then shrinks the form to its smallest allowed size.
        /// </summary>
        private void UndeclaredVariables_Load(object sender, EventArgs e)
        {
            int err = 0;
            formBasicCaption = this.Text;
            FormManager.Frm_Frm_Lod(ref err, "mscfld", this, false);
            Label3.Font = new Font(this.Font, FontStyle.Bold);
            listView1.Height = buttonClose.Top - listView1.Top - listView1.Left;
            Size = MinimumSize;
        }

        /// <summary>
        /// Only a close started by the user becomes a hide; other close reasons still close the
        /// form.
        /// </summary>
        private void UndeclaredVariables_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();
                e.Cancel = true;
            }
        }

        private void UndeclaredVariables_Resize(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        private void UndeclaredVariables_Shown(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Wires ScrollEvent to a repaint and ColumnClick to the one-time sort.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView1 = new MbListView(components);
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.buttonClose = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.IsDoubleBuffered = false;
            this.listView1.LabelEdit = true;
            this.listView1.Location = new System.Drawing.Point(24, 144);
            this.listView1.Name = "listView1";
            this.listView1.ShowGroups = false;
            this.listView1.Size = new System.Drawing.Size(303, 163);
            this.listView1.TabIndex = 2;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ScrollEvent += new System.EventHandler(this.listView1_ScrollEvent);
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ColumnClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Variable";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Bid Item";
            this.columnHeader2.Width = 68;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Phase";
            this.columnHeader3.Width = 68;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Row";
            this.columnHeader4.Width = 40;
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(248, 325);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(80, 25);
            this.buttonClose.TabIndex = 9;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.Color.LemonChiffon;
            this.lblMessage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMessage.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblMessage.ForeColor = System.Drawing.Color.Black;
            this.lblMessage.Location = new System.Drawing.Point(24, 23);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Padding = new System.Windows.Forms.Padding(5);
            this.lblMessage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblMessage.Size = new System.Drawing.Size(303, 97);
            this.lblMessage.TabIndex = 10;
            this.lblMessage.Text = "Undeclared variables have been found in the takeoff. \r\nTo evaluate the expression" +
    ", a value of zero has been\r\nassigned to each undeclared variable.";
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.BackColor = System.Drawing.Color.LemonChiffon;
            this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label3.Font = new System.Drawing.Font("Segoe UI", 9F, (System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold), System.Drawing.GraphicsUnit.Point, 0);
            this.Label3.ForeColor = System.Drawing.Color.Black;
            this.Label3.Location = new System.Drawing.Point(29, 84);
            this.Label3.Name = "Label3";
            this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label3.Size = new System.Drawing.Size(279, 30);
            this.Label3.TabIndex = 11;
            this.Label3.Text = "Using undeclared variables in takeoffs can result\r\nin inconsistent or incorrect c" +
    "alculations.";
            // 
            // UndeclaredVariables
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 362);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.listView1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(372, 340);
            this.Name = "UndeclaredVariables";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Undeclared Takeoff Variables";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UndeclaredVariables_FormClosing);
            this.Load += new System.EventHandler(this.UndeclaredVariables_Load);
            this.Shown += new System.EventHandler(this.UndeclaredVariables_Shown);
            this.Resize += new System.EventHandler(this.UndeclaredVariables_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

    #region ColumnSorter
    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    class VarListViewItemComparer : System.Collections.IComparer
    {
        private int col;
        public VarListViewItemComparer(int column)
        {
            col = column;
        }

        /// <summary>
        /// Column 0 compares the variable names as text. The other columns are parsed as integers,
        /// so their cells must hold whole numbers; this way "10" sorts after "9".
        /// </summary>
        public int Compare(object x, object y)
        {
            if (col == 0)
            {
                return string.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
            }
            else
            {
                return SortByBidPhaseRow(int.Parse(((ListViewItem)x).SubItems[col].Text), int.Parse(((ListViewItem)y).SubItems[col].Text));
            }
        }

        /// <summary>
        /// A plain three-way integer compare that returns -1, 0 or 1.
        /// </summary>
        private int SortByBidPhaseRow(int x, int y)
        {
            if (x < y)
            {
                return -1;
            }
            else if (x > y)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    #endregion
}
