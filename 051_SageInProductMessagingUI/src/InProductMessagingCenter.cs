/*
 * Shows the user's in-product messages in a sortable grid, one form at a time. Callers get the
 * form from Instance, which builds it on first use and otherwise brings the open one to the front;
 * closing the form clears that reference. On Shown, UpdateMessages rebuilds the list from
 * InProductMessageManager and binds it, while Load scales the column widths once for the screen
 * DPI. The Select menu items and Clear All set the checkbox column, Discard marks checked rows
 * deleted in the manager and drops them, and clicking a Subject opens its link and marks it read.
 * Paint makes rows of Critical severity unselectable by locking and covering their checkbox.
 */
using System;
using Sage.InProductMessaging.Common;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;

namespace Sage.InProductMessaging.UI
{
    public partial class InProductMessagingCenter : Form
    {
        /// <summary>
        /// Compared with the Status cell values to pick rows for Select All Read and Select All
        /// Unread, and written into the Status cell when a link is opened.
        /// </summary>
        const string READ_STATUS = "Read";
        const string UNREAD_STATUS = "Unread";
        /// <summary>
        /// Holds the open form between the first Instance call and FormClosed.
        /// </summary>
        static InProductMessagingCenter m_instance = null;

        /// <summary>
        /// The list bound to the grid; rebuilt on each UpdateMessages and also updated directly
        /// when a link is opened.
        /// </summary>
        SortableBindingList<InProductMessage> Messages;
        /// <summary>
        /// Tracks whether the Select drop-down was opened by ToggleSelectDropDown, so the next
        /// click on the Select button or arrow hides it instead.
        /// </summary>
        bool SelectButtonDropDownShown;
        /// <summary>
        /// Set after the first Load so the DPI scaling of columns and form size is never applied
        /// twice to the same form.
        /// </summary>
        bool hasAdjustedForDpi = false;
        /// <summary>
        /// Screen DPI divided by 96; for example, 144 DPI gives 1.5 and 96 DPI gives 1.
        /// </summary>
        double dpiFactor = 1;
        //This is the order of the columns in the grid
        enum Column
        {
            Select,
            Subject,
            Type,
            Status,
            Received,
            ExpirationDate,
            /// <summary>
            /// Values are used as column indexes, so the order must match the order in which the
            /// grid's columns are added. ID, URL and Severity are hidden columns that are read but
            /// not shown.
            /// </summary>
            ID,
            URL,
            Severity
        }

        //Singleton is used so that only one message center window can be open at a time
        public static InProductMessagingCenter Instance
        {
            // Getting the instance has a side effect: after the first call it brings the existing
            // form to the front. It never shows the form; that is left to the caller.
            get
            {
                if (m_instance == null)
                {
                    m_instance = new InProductMessagingCenter();
                }
                else
                {
                    m_instance.BringToFront();
                }

                return m_instance;
            }
        }

        public static bool IsInitialized
        {
            // Lets callers test for an open form without creating one, since reading Instance
            // would build it.
            get { return m_instance != null; }
        }

        /// <summary>
        /// A null settings object leaves every caption and colour as it is. Otherwise each value is
        /// copied over, including nulls, except for the three grid cell styles, which are applied
        /// only when set.
        /// </summary>
        public void SetMessageCenterSettings(MessageCenterSettings mySettings)
        {
            if (mySettings != null)
            {

                Text = mySettings.TitleText;
                m_MessageCenterDescriptionLabel.Text = mySettings.TopTextBoxText;
                m_SelectButton.Text = mySettings.SelectButtonText;
                ClearAllButton.Text = mySettings.ClearAllText;
                // Indexes 0 to 2 follow the drop-down order Select All, Select All Read, Select
                // All Unread.
                SelectDropDownButton.DropDownItems[0].Text = mySettings.SelectAllDropDownText;
                SelectDropDownButton.DropDownItems[1].Text = mySettings.SelectAllReadDropDownText;
                SelectDropDownButton.DropDownItems[2].Text = mySettings.SelectAllUnreadDropDownText;
                // Only the six visible columns get new header texts; the hidden ID, URL and
                // Severity headers keep their defaults.
                MessageCenterDataGridView.Columns[0].HeaderText = mySettings.SelectHeaderText;
                MessageCenterDataGridView.Columns[1].HeaderText = mySettings.SubjectHeaderText;
                MessageCenterDataGridView.Columns[2].HeaderText = mySettings.TypeHeaderText;
                MessageCenterDataGridView.Columns[3].HeaderText = mySettings.StatusHeaderText;
                MessageCenterDataGridView.Columns[4].HeaderText = mySettings.ReceivedHeaderText;
                MessageCenterDataGridView.Columns[5].HeaderText = mySettings.ExpireDateHeaderText;
                DiscardButton.Text = mySettings.DiscardButtonText;
                CloseButton.Text = mySettings.CloseButtonText;

                BackColor = mySettings.Form_BackgroundColor;

                m_MessageCenterDescriptionLabel.BackColor = mySettings.TopDescription_BackgroundColor;
                m_MessageCenterDescriptionLabel.ForeColor = mySettings.TopDescription_ForeColor;

                m_SelectButton.ForeColor = mySettings.SelectButton_ForeColor;
                m_SelectButton.BackColor = mySettings.SelectButton_BackgroundColor;
                m_SelectButton.FlatStyle = mySettings.ButtonSytle;
                SelectDropDownButton.DropDownItems[0].ForeColor = mySettings.SelectDrop_SelectAll_ForeColor;
                SelectDropDownButton.DropDownItems[1].ForeColor = mySettings.SelectDrop_SelectAllRead_ForeColor;
                SelectDropDownButton.DropDownItems[2].ForeColor = mySettings.SelectDrop_SelectAllUnRead_ForeColor;
                ClearAllButton.ForeColor = mySettings.ClearAllButton_ForeColor;
                ClearAllButton.BackColor = mySettings.ClearAllButton_BackgroundColor;
                ClearAllButton.FlatStyle = mySettings.ButtonSytle;
                DiscardButton.ForeColor = mySettings.DiscardButton_ForeColor;
                DiscardButton.BackColor = mySettings.DiscardButton_BackgroundColor;
                DiscardButton.FlatStyle = mySettings.ButtonSytle;
                CloseButton.ForeColor = mySettings.CloseButton_ForeColor;
                CloseButton.BackColor = mySettings.CloseButton_BackgroundColor;
                CloseButton.FlatStyle = mySettings.ButtonSytle;

                MessageCenterDataGridView.ForeColor = mySettings.Grid_ForeColor;
                MessageCenterDataGridView.BackgroundColor = mySettings.Grid_BackgroundColor;
                MessageCenterDataGridView.GridColor = mySettings.Grid_LineColor;

                if (mySettings.ButtonSytle == FlatStyle.Flat)
                {
                    foreach (Control c in this.Controls)
                    {
                        // Only controls whose exact type is Button and that sit directly on the
                        // form get the flat border settings; the arrow label is inside the Select
                        // button and is a Label, so it is skipped.
                        if (c.GetType() == typeof(Button))
                        {
                            ((Button)c).FlatAppearance.BorderColor = mySettings.FlatStyle_BorderColor;
                            ((Button)c).FlatAppearance.BorderSize = mySettings.FlatSytle_BorderSize;
                            ((Button)c).FlatAppearance.MouseDownBackColor = mySettings.FlatStyle_MouseDownColor;
                            ((Button)c).FlatAppearance.MouseOverBackColor = mySettings.FlatSytle_MouseOverColor;
                        }
                    }
                }

                if (mySettings.Grid_Header_CellStyle != null)
                {
                    MessageCenterDataGridView.ColumnHeadersDefaultCellStyle = mySettings.Grid_Header_CellStyle;
                }

                if (mySettings.Grid_CellStyle != null)
                {
                    MessageCenterDataGridView.DefaultCellStyle = mySettings.Grid_CellStyle;
                }

                if (mySettings.Grid_CellStyle_AlternatingRows != null)
                {
                    MessageCenterDataGridView.AlternatingRowsDefaultCellStyle = mySettings.Grid_CellStyle_AlternatingRows;
                }
            }
        }

        /// <summary>
        /// Private, so a form can only be obtained through Instance.
        /// </summary>
        private InProductMessagingCenter()
        {
            InitializeComponent();

            //We have to reassign the ▼ char to its parent
            //because of how the select button is drawn
            Point reducedSize = new Point(m_ArrowDown.Location.X - m_SelectButton.Location.X , m_ArrowDown.Location.Y - m_SelectButton.Location.Y);
            // Once the label's parent is the button, its Location counts from the button's corner.
            // So the form-relative offset is converted first: (80 − 15, 98 − 91) gives (65, 7).
            m_ArrowDown.Parent = m_SelectButton;
            // With a transparent background the arrow blends with the button's colour, including
            // colours set by SetMessageCenterSettings.
            m_ArrowDown.BackColor = Color.Transparent;
            m_ArrowDown.Location = reducedSize;
        }

        //Called everytime the form is shown
        public void UpdateMessages()
        {
            //Create a list of the active messages that have not been deleted (sorted by start date in grid)
            Messages = new SortableBindingList<InProductMessage>(InProductMessageManager.Instance.Messages.Where(x => x.StartDate.CompareTo(DateTime.Now) <= 0 && !x.Deleted).ToList());
            // The filter keeps only messages whose StartDate is now or earlier and that are not
            // marked Deleted. Messages starting in the future appear on a later call, and
            // discarded ones stay hidden because Discard records them in the manager.
            AddMessagesToGridView(Messages);
        }

        //Bind the data(messages are linked to this datagrid)
        private void AddMessagesToGridView(SortableBindingList<InProductMessage> messages)
        {
            // Must be off before binding, so that only the columns defined on the form appear;
            // each is bound through its DataPropertyName, for example Type to Category and
            // Received to StartDate.
            MessageCenterDataGridView.AutoGenerateColumns = false;
            MessageCenterDataGridView.DataSource = messages;

            //Sort the GridView by received date
            MessageCenterDataGridView.Sort(MessageCenterDataGridView.Columns[(int)Column.Received], System.ComponentModel.ListSortDirection.Descending);
        }

        //Handles all the checkbox menu logic.  Checkboxes can be activated by the select button
        private void selectAllToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The other two items are unchecked before the loop runs, and each of them clears its
            // own rows in its handler. If that happened after this loop, it would wipe part of the
            // selection just made.
            if (selectAllToolStripMenuItem.Checked)
            {
                selectAllReadToolStripMenuItem.Checked = false;
                selectAllUnreadToolStripMenuItem.Checked = false;

                foreach (DataGridViewRow row in MessageCenterDataGridView.Rows)
                {
                    // Read-only Select cells belong to Critical rows, as set in Paint, so they are
                    // never ticked. Clearing still resets every row.
                    if (!row.Cells[(int)Column.Select].ReadOnly)
                    {
                        row.Cells[(int)Column.Select].Value = true;
                    }
                }
            }
            else
            {
                foreach (DataGridViewRow row in MessageCenterDataGridView.Rows)
                {
                    row.Cells[(int)Column.Select].Value = false;
                }
            }
            // Makes a checkbox cell that is in edit mode show the new value rather than its
            // pending edit.
            MessageCenterDataGridView.RefreshEdit();
        }

        private void selectAllReadToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (selectAllReadToolStripMenuItem.Checked)
            {
                selectAllToolStripMenuItem.Checked = false;
                selectAllUnreadToolStripMenuItem.Checked = false;

                foreach (DataGridViewRow row in MessageCenterDataGridView.Rows)
                {
                    if (!row.Cells[(int)Column.Select].ReadOnly)
                    {
                        // Replaces any earlier ticks on selectable rows: for example, Read rows
                        // become true and Unread rows become false.
                        row.Cells[(int)Column.Select].Value = row.Cells[(int)Column.Status].Value.Equals(READ_STATUS);
                    }
                }
            }
            else
            {
                // Unchecking the item clears only Read rows, so any ticks on other rows remain.
                foreach (DataGridViewRow row in MessageCenterDataGridView.Rows)
                {
                    if (row.Cells[(int)Column.Status].Value.Equals(READ_STATUS))
                    {
                        row.Cells[(int)Column.Select].Value = false;
                    }
                }
            }
            MessageCenterDataGridView.RefreshEdit();
        }

        private void selectAllUnreadToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            if (selectAllUnreadToolStripMenuItem.Checked)
            {
                selectAllReadToolStripMenuItem.Checked = false;
                selectAllToolStripMenuItem.Checked = false;

                foreach (DataGridViewRow row in MessageCenterDataGridView.Rows)
                {
                    if (!row.Cells[(int)Column.Select].ReadOnly)
                    {
                        // Same as Select All Read, but ticks Unread rows and unticks every other
                        // selectable row.
                        row.Cells[(int)Column.Select].Value = row.Cells[(int)Column.Status].Value.Equals(UNREAD_STATUS);
                    }
                }
            }
            else
            {
                foreach (DataGridViewRow row in MessageCenterDataGridView.Rows)
                {
                    if (row.Cells[(int)Column.Status].Value.Equals(UNREAD_STATUS))
                    {
                        row.Cells[(int)Column.Select].Value = false;
                    }
                }
            }
            MessageCenterDataGridView.RefreshEdit();
        }

        //Uncheck all checkboxes
        private void ClearAllButton_Click(object sender, EventArgs e)
        {
            // Unchecking the menu items first runs their clearing handlers; the loop then resets
            // every row, including Critical ones.
            selectAllReadToolStripMenuItem.Checked = false;
            selectAllToolStripMenuItem.Checked = false;
            selectAllUnreadToolStripMenuItem.Checked = false;

            foreach (DataGridViewRow row in MessageCenterDataGridView.Rows)
            {
                row.Cells[(int)Column.Select].Value = false;
            }
            MessageCenterDataGridView.RefreshEdit();
        }

        //Discard all the checked messages
        private void DiscardButton_Click(object sender, EventArgs e)
        {
            // Walks from the last row to the first, so removing a row does not shift rows that
            // have not been checked yet. For example, with rows 0 and 2 ticked, row 2 is removed
            // and then row 0; a forward walk would skip the row that moves up.
            for (int i = MessageCenterDataGridView.Rows.Count-1; i >= 0; i--)
            {
                if ((bool)(MessageCenterDataGridView.Rows[i].Cells[(int)Column.Select] as DataGridViewCheckBoxCell).Value)
                {
                    // The ID is read from the row and recorded in the manager before the row is
                    // removed, so the message stays excluded the next time UpdateMessages runs.
                    InProductMessageManager.Instance.MarkAsDeleted(Convert.ToInt32(MessageCenterDataGridView.Rows[i].Cells[(int)Column.ID].Value));
                    MessageCenterDataGridView.Rows.RemoveAt(i);
                }
            }

            MessageCenterDataGridView.Update();
        }

        //Close the window
        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        //Open the links in the browser
        private void MessageHistoryDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative RowIndex means the header was clicked, which has no link.
            if ((e.ColumnIndex == (int)Column.Subject) && (e.RowIndex >= 0))
            {
                try
                {
                    string url = MessageCenterDataGridView.Rows[e.RowIndex].Cells[(int)Column.URL].Value.ToString();
                    Uri link;
                    // Only absolute http or https URLs are opened. Any other value is ignored, and
                    // the message stays unread.
                    if (!string.IsNullOrEmpty(url)
                        && Uri.TryCreate(url, UriKind.Absolute, out link)
                        && (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps))
                    {
                        System.Diagnostics.Process.Start(link.AbsoluteUri);
                        // The read state is written to the grid cell, the manager and the bound
                        // list item, so all three agree until the next rebuild.
                        MessageCenterDataGridView.Rows[e.RowIndex].Cells[(int)Column.Status].Value = READ_STATUS;

                        InProductMessageManager.Instance.MarkAsRead(Convert.ToInt32(MessageCenterDataGridView.Rows[e.RowIndex].Cells[(int)Column.ID].Value));
                        Messages[e.RowIndex].Read = true;

                        MessageCenterDataGridView.Update();
                    }
                }
                catch (Exception err)
                {
                    // Any failure while reading the row or starting the browser is only logged;
                    // the user sees no error.
                    ErrorLogController.Logger.WriteError(err.ToString());
                }
            }
        }

        private void InProductMessagingCenter_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The next Instance call then builds a new form instead of returning the closed one.
            m_instance = null;
        }

        //Set critical rows read only and hide their check box
        private void MessageCenterDataGridView_Paint(object sender, PaintEventArgs e)
        {
            // Runs on every repaint, so rows re-bound by UpdateMessages get their lock again
            // without a separate step.
            for (int i = 0; i < MessageCenterDataGridView.Rows.Count; i++)
            {
                DataGridViewRow row = MessageCenterDataGridView.Rows[i];

                // The check ignores case, so "critical" also matches; a null Severity does not
                // match.
                if (string.Compare((string)row.Cells[(int)Column.Severity].Value, "Critical", true) == 0)
                {
                    // Locking the cell stops the user from ticking it, and it also makes the
                    // Select All handlers skip it.
                    row.Cells[(int)Column.Select].ReadOnly = true;

                    //Cover the check box area with a white square to hide from the user
                    Rectangle rect = MessageCenterDataGridView.GetCellDisplayRectangle(0, i, true);
                    SolidBrush myBrush = new SolidBrush(Color.White);

                    // Column 0 is Select. The square is one pixel narrower and shorter than the
                    // cell, so the grid lines on the right and bottom stay visible.
                    e.Graphics.FillRectangle(myBrush, rect.Left, rect.Top, rect.Width - 1, rect.Height - 1);
                }
            }
        }
        
        /// <summary>
        /// The Select button and the arrow label both open the drop-down of the tool strip item
        /// placed behind the button.
        /// </summary>
        private void ToggleSelectDropDown()
        {
            if (!SelectButtonDropDownShown)
            {
                SelectButtonDropDownShown = true;
                SelectDropDownButton.ShowDropDown();
            }
            else
            {
                SelectButtonDropDownShown = false;
                SelectDropDownButton.HideDropDown();
            }
        }

        private void m_ArrowDown_Click(object sender, MouseEventArgs e)
        {
            ToggleSelectDropDown();
        }

        private void SelectDropDownButton_DropDownClosed(object sender, EventArgs e)
        {
            // Runs however the drop-down closes, for example when an item is picked or the user
            // clicks elsewhere, so the next click opens it again.
            SelectButtonDropDownShown = false;
        }

        private void m_SelectButton_Click(object sender, EventArgs e)
        {
            ToggleSelectDropDown();
        }

        private void InProductMessagingCenter_Shown(object sender, EventArgs e)
        {
            // Rebuilds the list each time the form is shown, so messages whose start date has
            // passed since the last showing appear.
            UpdateMessages();
        }

        private void InProductMessagingCenter_Load(object sender, EventArgs e)
        {
            if (!hasAdjustedForDpi)
            {
                // Starts from the designed minimum of 880×400 before scaling.
                Size = MinimumSize;
                using (Graphics graphics = CreateGraphics())
                {
                    int dpiX = Convert.ToInt32(graphics.DpiX);
                    // A DPI of 0 falls back to 96, giving a factor of 1.
                    if (dpiX== 0) dpiX = 96;
                    dpiFactor = (double) dpiX / 96;
                }
                foreach (DataGridViewColumn column in MessageCenterDataGridView.Columns)
                {
                    // For example, at 120 DPI the factor is 1.25, and the 300-pixel Subject column
                    // becomes 375.
                    column.Width = (int) (column.Width * dpiFactor);
                }
                // Widen the form 4 px at a time until the grid's horizontal scroll bar disappears
                // or the form cannot grow any wider.
                // The grid is anchored left and right, so it grows with the form until every
                // scaled column fits.
                while (MessageCenterDataGridView.Controls.OfType<HScrollBar>().First().Visible)
                {
                    int previousWidth = Width;
                    Width +=4;
                    // Stops when a 4-pixel step does not change Width, for example when the form
                    // cannot grow any wider, so the loop cannot run forever.
                    if (Width == previousWidth) break;
                }
                hasAdjustedForDpi = true;
                // Raising the minimum to the fitted size keeps the user from shrinking the form
                // until the scroll bar returns.
                MinimumSize = Size;
            }
        }
    }
}
