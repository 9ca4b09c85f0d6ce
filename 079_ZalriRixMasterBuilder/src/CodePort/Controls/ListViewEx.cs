using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public delegate void SubItemEventHandler(object sender, SubItemEventArgs e);

    public delegate void SubItemEndEditingEventHandler(object sender, SubItemEndEditingEventArgs e);

    /// <summary>
    /// A details list view whose cells can be edited in place. A click on a cell (a double click
    /// when DoubleClickActivation is set) raises SubItemClicked; the handler may then call
    /// StartEditing to lay an editor control, and optionally a button right of it, over the cell.
    /// Leaving the editor or pressing Enter writes its text into the cell, Escape drops the edit;
    /// either way SubItemEndEditing is raised and the editor (and button) are hidden.
    /// </summary>
    public class ListViewEx : ListView
    {
        private Control editor;
        private Control editorButton;
        private ListViewItem editItem;
        private int editSubItem;

        public event SubItemEventHandler SubItemClicked;
        public event SubItemEndEditingEventHandler SubItemEndEditing;

        public ListViewEx()
        {
            View = View.Details;
            FullRowSelect = true;
        }

        /// <summary>True to start a cell edit with a double click instead of a single click.</summary>
        public bool DoubleClickActivation { get; set; }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!DoubleClickActivation && e.Button == MouseButtons.Left)
            {
                RaiseSubItemClicked(e.Location);
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (DoubleClickActivation)
            {
                RaiseSubItemClicked(PointToClient(Cursor.Position));
            }
        }

        private void RaiseSubItemClicked(Point location)
        {
            ListViewHitTestInfo hit = HitTest(location);
            if (hit.Item == null || hit.SubItem == null)
            {
                return;
            }
            SubItemClicked?.Invoke(this, new SubItemEventArgs(hit.Item, hit.Item.SubItems.IndexOf(hit.SubItem)));
        }

        /// <summary>Places the editor over the cell with the cell's text and gives it the focus.</summary>
        public void StartEditing(Control c, ListViewItem item, int subItem)
        {
            StartEditing(c, item, subItem, null, false);
        }

        /// <summary>
        /// Places the editor over the cell with the cell's text and gives it the focus; a visible
        /// button goes right of the editor, taking its width from the cell.
        /// </summary>
        public void StartEditing(Control c, ListViewItem item, int subItem, Control button, bool buttonVisible)
        {
            EndEditing(true);
            if (c == null || item == null || subItem < 0 || subItem >= item.SubItems.Count)
            {
                return;
            }
            EnsureVisible(item.Index);
            Rectangle cell = GetSubItemBounds(item, subItem);
            Rectangle onParent = c.Parent == null ? cell : c.Parent.RectangleToClient(RectangleToScreen(cell));
            int buttonWidth = (button != null && buttonVisible) ? button.Width : 0;

            editor = c;
            editorButton = buttonVisible ? button : null;
            editItem = item;
            editSubItem = subItem;

            c.Bounds = new Rectangle(onParent.Left, onParent.Top, Math.Max(1, onParent.Width - buttonWidth), onParent.Height);
            c.Text = item.SubItems[subItem].Text;
            if (editorButton != null)
            {
                editorButton.SetBounds(c.Right, c.Top, buttonWidth, c.Height);
                editorButton.Visible = true;
                editorButton.BringToFront();
            }
            c.Visible = true;
            c.BringToFront();
            c.Focus();
            c.Leave += Editor_Leave;
            c.KeyDown += Editor_KeyDown;
        }

        /// <summary>Ends the edit in progress, writing the editor's text into the cell unless cancelled.</summary>
        public void EndEditing(bool acceptChanges)
        {
            if (editor == null)
            {
                return;
            }
            Control c = editor;
            editor = null;
            c.Leave -= Editor_Leave;
            c.KeyDown -= Editor_KeyDown;

            SubItemEndEditingEventArgs args = new SubItemEndEditingEventArgs(editItem, editSubItem, c.Text, !acceptChanges);
            SubItemEndEditing?.Invoke(this, args);
            if (!args.Cancel)
            {
                editItem.SubItems[editSubItem].Text = args.DisplayText;
            }
            c.Visible = false;
            if (editorButton != null && !editorButton.Focused)
            {
                editorButton.Visible = false;
            }
            editorButton = null;
            editItem = null;
        }

        private Rectangle GetSubItemBounds(ListViewItem item, int subItem)
        {
            Rectangle row = item.Bounds;
            int left = row.Left;
            for (int i = 0; i < subItem && i < Columns.Count; i++)
            {
                left += Columns[i].Width;
            }
            int width = subItem < Columns.Count ? Columns[subItem].Width : row.Width;
            return new Rectangle(left, row.Top, width, row.Height);
        }

        private void Editor_Leave(object sender, EventArgs e)
        {
            // Moving into the editor's own button keeps the edit open.
            if (editorButton != null && editorButton.ContainsFocus)
            {
                return;
            }
            EndEditing(true);
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                EndEditing(true);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                EndEditing(false);
                e.Handled = true;
            }
        }
    }
}
