using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalriRix.DatabaseAdministration.Common
{
    /// <summary>
    /// A custom ListView to provide Scroll events and sort functionality for Columns in Details View mode.
    /// </summary>
	public class SMBListView : ListView
	{
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_MOUSEWHEEL = 0x020A;
        private System.ComponentModel.IContainer components;

        protected override void WndProc(ref Message m)
        {
            // Key presses also raise ScrollEvent, since the arrow and page keys can scroll the
            // list without a scroll message.
            if ((m.Msg == WM_VSCROLL) || (m.Msg == WM_HSCROLL) || (m.Msg == WM_KEYDOWN) || (m.Msg == WM_MOUSEWHEEL))
            {
                if (ScrollEvent != null)
                {
                    // A null EventArgs is passed, so handlers must not read it.
                    ScrollEvent(this, null);
                }
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Called when this component is updated with scrolling.
        /// </summary>
        public event System.EventHandler ScrollEvent;

		public SMBListView()
		{
            // This call is required by the Windows Form Designer.
            InitializeComponent();
			// Add any constructor code after InitializeComponent call
            ConfigureControl();
        }		

        public SMBListView(IContainer container)
        {
            // The control registers itself with the container so it is disposed along with it.
            container.Add(this);

            InitializeComponent();
            ConfigureControl();
        }

        private void ConfigureControl()
        {
            this.AutoArrange = false;
            this.CheckBoxes = true;
            this.DoubleBuffered = true;
            this.FullRowSelect = true;
            this.GridLines = true;
            this.MultiSelect = true;
            this.ShowGroups = false;
            this.Sorting = SortOrder.Ascending;
            this.View = View.Details;

            this.ColumnClick += new ColumnClickEventHandler(Column_Click);
        }

        /// <summary>
        /// When columns are clicked in the listview sort appropriately
        /// </summary>
        private void Column_Click(object o, ColumnClickEventArgs e)
        {
            // Every column's Tag must hold a ColumnDataType name, or Enum.Parse throws when the
            // header is clicked.
            ListViewItemComparer para1 = new ListViewItemComparer(e.Column, (ColumnDataType)Enum.Parse(typeof(ColumnDataType), Columns[e.Column].Tag.ToString()));
            // Setting the sorter sorts the items at once; clearing it right after stops new items
            // being re-sorted by this column.
            this.ListViewItemSorter = para1;
            this.ListViewItemSorter = null;
        }

        /// <summary>
        /// Clears the selected items when the control loses focus.
        /// </summary>
        /// <param name="e">EventArgs parameter</param>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Selection is cleared after the base Leave handling runs.
            this.SelectedItems.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
	}

}
