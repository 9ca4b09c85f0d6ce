/*
 * Lays out FieldDisplayBox child controls as report columns in a row, with an optional bar above
 * them where up to three boxes can be stacked as nested group levels. The user can reorder, group,
 * sort and delete boxes by dragging them, through move requests raised by the boxes, and through a
 * context menu. Each box is either a column (ColumnNumber 0 and up, GroupLevel 0) or a group
 * (GroupLevel 1 to 3, ColumnNumber -1). A drag starts in OnBoxSelected, which captures the mouse
 * and stores every box's position in its Origin string; MouseMove renumbers boxes as the pointer
 * crosses between bar and columns, and MouseUp either commits the layout or restores the stored
 * positions. Each Paint recounts groups and columns, rebuilds groupHeaders and positions the
 * boxes, so Refresh is called after changes to bring those counters and the layout back in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Every loop casts each entry of Controls to FieldDisplayBox, so this control expects no other
    /// kind of child.
    /// </summary>
    public class FieldDisplayManager : UserControl
    {
        #region Constructor
        /// <summary>
        /// Double buffering draws the frequent repaints made during a drag off-screen first. In the
        /// right-click menu, Cancel clears IsActive on every box, and Delete removes the active box
        /// through the same handler as a box's own BoxDeleted event.
        /// </summary>
        public FieldDisplayManager()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            popMenu.MenuItems.Add("Cancel", new EventHandler(OnCancelPopMenu));
            popMenu.MenuItems.Add("Delete", new EventHandler(OnDeleteColumn));
        }
        #endregion
        #region Private Fields
        /// <summary>
        /// Horizontal shift added to every column's left edge. GetBarHeight sets it from the number
        /// of group levels, so the columns start to the right of the staggered group boxes.
        /// </summary>
        private int indent;
        /// <summary>
        /// Number of group boxes. Paint recomputes it from the children, and it is adjusted by hand
        /// between paints while a drag or delete is in progress.
        /// </summary>
        private int groups;
        /// <summary>
        /// Number of column boxes, recounted while Paint lays them out. Drop logic and
        /// GetColumnZone use it as the slot after the last column.
        /// </summary>
        private int columns;
        /// <summary>
        /// Point inside the dragged box where it was grabbed, so MouseMove keeps that point of the
        /// box under the pointer.
        /// </summary>
        private int offsetX;
        private int offsetY;
        /// <summary>
        /// Height of the grouping bar. A pointer Y above it counts as the groups area, below it as
        /// the columns area, and it is 0 when grouping is blocked.
        /// </summary>
        private int barHeight;
        /// <summary>
        /// Horizontal scroll position supplied by the host through SetScrollOffset and subtracted
        /// from each column's left edge.
        /// </summary>
        private int scrollOffset;
        /// <summary>
        /// Hand-off from ColumnFunctions(DeleteBox) to OnDeleteColumn: the column number and group
        /// level of the removed box, reset once its gap has been closed.
        /// </summary>
        private int columnDeleted;
        private int groupDeleted;
        /// <summary>
        /// Box being dragged or moved. OnBoxSelected, OnMoveBoxUp and OnMoveBoxDown set it, and the
        /// mouse handlers and several ColumnFunctions cases read it.
        /// </summary>
        private FieldDisplayBox boxDrag;
        /// <summary>
        /// Set when the pointer leaves the control during a drag, so MouseUp restores the stored
        /// positions instead of committing the drop.
        /// </summary>
        private bool forceDrop;
        private ContextMenu popMenu = new ContextMenu();
        /// <summary>
        /// Cleared by BlockGroupBy. While false, no grouping bar is drawn, group boxes are not
        /// positioned, and move up or down requests are ignored.
        /// </summary>
        private bool allowGrouping = true;

        /// <summary>
        /// Width of each group level, indexed by level 1 to 3. GetGroupLeft adds these widths to
        /// place levels 2 and 3, and GetGroupZone uses them to map the pointer to a level.
        /// </summary>
        private int[] groupWidth = new int[4];
        /// <summary>
        /// Top edge held fixed while dragging in group-sort-only mode, so a group box slides only
        /// sideways; 0 means not yet locked.
        /// </summary>
        private int lockGroupY;
        /// <summary>
        /// Descriptions of the current group boxes, cleared and refilled on every Paint and used to
        /// refuse a column that is already grouped.
        /// </summary>
        private List<string> groupHeaders = new List<string>();
        private IContainer components;
        #endregion
        #region  Events Raised
        /// <summary>
        /// Raised at the end of Paint with whether the column row is wider than the control and, if
        /// so, the scroll range.
        /// </summary>
        public event ShowScrollEventHandler ShowScroll;
        /// <summary>
        /// Raised on each drag move in the columns area with -1, 1 or 0, depending on whether the
        /// dragged box sticks out past the left edge, the right edge or neither.
        /// </summary>
        public event AdjustScrollEventHandler AdjustScroll;
        /// <summary>
        /// Raised with a pixel amount when a box moved one place swaps with a neighbour lying
        /// outside the visible area: the neighbour's width, or that width times -1 for the other
        /// direction.
        /// </summary>
        public event MakeColumnVisibleEventHandler MakeColumnVisible;
        #endregion
        #region Public Methods

        /// <summary>
        /// From the next Paint on, barHeight is 0, so columns sit at the top and no group boxes are
        /// placed.
        /// </summary>
        internal void BlockGroupBy()
        {
            allowGrouping = false;
        }
        /// <summary>
        /// Counts boxes used as columns straight from the children, whereas the columns field is
        /// only recounted by Paint.
        /// </summary>
        internal int GetColumnCount()
        {
            int count = 0;
            for (int ndx = 0; ndx < this.Controls.Count; ndx++)
            {
                FieldDisplayBox box = (FieldDisplayBox)this.Controls[ndx];//Controls is IList
                if (box.ColumnNumber > -1)
                    count++;
            }
            return count;
        }

        /// <summary>
        /// Counts every box with a positive group level, including a box marked with the refused
        /// level 4 during a drag. Paint uses this count to reset groups.
        /// </summary>
        internal int GetGroupCount()
        {
            int count = 0;
            for (int ndx = 0; ndx < this.Controls.Count; ndx++)
            {
                FieldDisplayBox box = (FieldDisplayBox)this.Controls[ndx];//Controls is IList
                if (box.GroupLevel > 0)
                    count++;
            }
            return count;
        }
        /// <summary>
        /// groupHeaders reflects the group boxes as of the last Paint, plus any box grouped since
        /// by OnMoveBoxUp.
        /// </summary>
        internal bool GroupExists(string headerText)
        {
            return groupHeaders.Contains(headerText);
        }
        /// <summary>
        /// Marks the first box whose TableDotField equals sortField as sorted. Once sortField is in
        /// the list, a second box with the same field is left alone. The level groups + 1 puts the
        /// sort after all group levels; for example, with two groups it is 3. Sort levels of other
        /// boxes are not touched.
        /// </summary>
        internal void SetSorting(string sortField)
        {
            List<string> tableDotFields = new List<string>();
            for (int ndx = 0; ndx < this.Controls.Count; ndx++)
            {
                FieldDisplayBox box = (FieldDisplayBox)this.Controls[ndx];//Controls is IList
                if (box.TableDotField == sortField && !tableDotFields.Contains(sortField))
                {
                    box.SortLevel = groups + 1;//groups + 1 being used for "sort only"
                    tableDotFields.Add(sortField);
                }

            }
        }
        #region Add Field (overloaded)
        /// <summary>
        /// Group level 0 makes AddColumn give the new box the next column number.
        /// </summary>
        internal void AddColumn(string tableDotField, string description, int width, bool isRightJustifeid)
        {
            //for ad hoc only (not for account history
            AddColumn(tableDotField, description, width, isRightJustifeid, 0);
        }
        
        /// <summary>
        /// Adds a box straight in as the next group level. groupWidth keeps the width passed in,
        /// while the box is sized to its title text plus 30 pixels, with a minimum of 106; for
        /// example, a title measuring 40 pixels gives a box 106 wide.
        /// </summary>
        internal void AddGroup(string tableDotField, string description, int width, bool isRightJustified)
        {
            //only for account history (where you drag and drop your own columns)
            groups++;
            groupWidth[groups] = width;

            //hand-craft width for groups to be sure we're not narrower than the titlebar text
            int textWidth = description.GetTextWidth(this.Font) + 30;
            width = Math.Max(textWidth, 106);
            AddColumn(tableDotField, description, width, isRightJustified, groups);
        }

        /// <summary>
        /// Creates a box, sets its starting place and subscribes this manager to all of its events.
        /// For a column, the number is the child count minus groups; for example, with 5 children
        /// of which 2 are groups, the new column is number 3.
        /// </summary>
        internal void AddColumn(string tableDotField, string description, int width, bool isRightJustified, int groupLevel)
        {
            FieldDisplayBox box = new FieldDisplayBox(tableDotField, description, width, isRightJustified, groupLevel);

            // Group boxes take no column slot; -1 marks "not a column" throughout this control.
            if (groupLevel > 0)
            {
                box.ColumnNumber = -1;//groups not allowed for ad hoc reports
            }
            else
            {
                box.ColumnNumber = this.Controls.Count - groups;
            }

            box.Top = barHeight + 1;
            // Starting left edge is the summed width of all columns numbered below this one. Paint
            // later recomputes it with indent and scroll offset. A group's -1 sums nothing and
            // gives 0.
            box.Left = ColumnFunctions(ColumnFunction.GetColumnLeft, box.ColumnNumber);
           
            box.BoxSelected += new BoxSelectedEventHandler(OnBoxSelected);
            box.BoxClicked += new BoxClickedEventHandler(OnBoxClicked);
            box.BoxDeleted += new BoxDeletedEventHandler(OnDeleteColumn);

            box.MoveRight += new MoveRightEventHandler(OnMoveBoxRight);
            box.MoveLeft += new MoveLeftEventHandler(OnMoveBoxLeft);
            box.MoveUp += new MoveUpEventHandler(OnMoveBoxUp);
            box.MoveDown += new MoveDownEventHandler(OnMoveBoxDown);
            box.SetSort += new SetSortEventHandler(OnSetSort);

            // Refresh repaints at once, which also recounts groups and columns.
            this.Controls.Add(box);
            this.Refresh();
        }
        #endregion

        /// <summary>
        /// A group box swaps with the next level if there is one. Otherwise, a column swaps with
        /// the next column unless it is already last. Columns stay put in group-sort-only mode.
        /// </summary>
        private void OnMoveBoxRight(object sender)
        {
            FieldDisplayBox box = (FieldDisplayBox)sender;
            if (box.GroupLevel > 0 && groups > box.GroupLevel)// change order among the groups
            {
                SwapGroups(ref box, box.GroupLevel, box.GroupLevel + 1);
            }
            else if (box.ColumnNumber >= 0 && box.ColumnNumber < columns - 1 && !IsGroupSortOnly)
            {
                SwapColumns(ref box, box.ColumnNumber, box.ColumnNumber + 1);
            }
            this.Refresh();
        }

        /// <summary>
        /// A group above level 1 swaps with the level before it. Otherwise, any column other than
        /// column 0 swaps with its left neighbour, outside group-sort-only mode.
        /// </summary>
        private void OnMoveBoxLeft(object sender)
        {
            FieldDisplayBox box = (FieldDisplayBox)sender;
            if (box.GroupLevel > 1)
            {
                SwapGroups(ref box, box.GroupLevel, box.GroupLevel - 1);
            }
            else if (box.ColumnNumber > 0 && !IsGroupSortOnly)
            {
                SwapColumns(ref box, box.ColumnNumber, box.ColumnNumber - 1);
            }
            this.Refresh();
        }

        /// <summary>
        /// Exchanges levels grp1 and grp2 between the moving box and the first box holding grp2,
        /// along with their tab indexes. The two groupWidth entries are swapped too, so
        /// GetGroupLeft keeps each width with its box. If no box holds grp2, the moving box gets
        /// tab index 0.
        /// </summary>
        private void SwapGroups(ref FieldDisplayBox box, int grp1, int grp2)
        {
            int tmpTab = 0;

            //find box at grp2, change to grp1
            for (int ndx = 0; ndx < this.Controls.Count; ndx++)
            {
                FieldDisplayBox b = (FieldDisplayBox)this.Controls[ndx];//Controls is IList
                if (b.GroupLevel == grp2)
                {
                    b.GroupLevel = grp1;
                    tmpTab = b.TabIndex;
                    b.TabIndex = box.TabIndex;
                    break;
                }
            }
            //change box to grp2
            box.GroupLevel = grp2;
            box.TabIndex = tmpTab;

            //change group widths to match
            int width = groupWidth[grp1];
            groupWidth[grp1] = groupWidth[grp2];
            groupWidth[grp2] = width;
        }

        /// <summary>
        /// Exchanges column numbers col1 and col2 between the moving box and the box at col2, along
        /// with their tab indexes. It then asks the host to scroll if that neighbour was outside
        /// the visible area. The neighbour's left edge and width are read before Paint moves
        /// anything.
        /// </summary>
        private void SwapColumns(ref FieldDisplayBox box, int col1, int col2)
        {
            // A target of -1 is treated only as a scroll request by the box's width; nothing is
            // renumbered.
            if (col2 == -1)// slide to the right, make column visible...
            {
                //send new left position...
                if (MakeColumnVisible != null)
                    MakeColumnVisible(box.Width * -1);// negative to scroll right
                return;
            }
            int tmpTab = 0;
            int tmpLeft = 0;
            int tmpWidth = 0;

            //find box at col2, change to col1
            for (int ndx = 0; ndx < this.Controls.Count; ndx++)
            {
                FieldDisplayBox b = (FieldDisplayBox)this.Controls[ndx];//Controls is IList
                if (b.ColumnNumber == col2)
                {
                    b.ColumnNumber = col1;
                    tmpTab = b.TabIndex;
                    b.TabIndex = box.TabIndex;
                    tmpLeft = b.Left;
                    tmpWidth = b.Width;
                    break;
                }
            }
            //change box to col2
            box.ColumnNumber = col2;
            box.TabIndex = tmpTab;

            // Moving right: if the neighbour's right edge lies past the visible width, scroll by
            // its width. For example, with Width 600 and scrollOffset 0, a neighbour at 550 that
            // is 100 wide ends at 650 > 600, so MakeColumnVisible(100) is raised.
            if (col1 < col2)// slide to the left, make column visible...
            {
                if ((tmpLeft + tmpWidth) > (this.Width - scrollOffset))
                {
                    //send new left position...
                    if (MakeColumnVisible != null)
                        MakeColumnVisible(tmpWidth);
                }
            }
            else
            {
                // Moving left: a neighbour with a negative left edge is scrolled off the left
                // side, so scroll back by its width.
                if (tmpLeft < 0)
                {
                    //send new left position...
                    if (MakeColumnVisible != null)
                        MakeColumnVisible(tmpWidth * -1);// negative to scroll right
                }
            }
        }

        /// <summary>
        /// Turns a column box into the next group level. Nothing happens in group-sort-only mode,
        /// when grouping is blocked, or when the box is already a group.
        /// </summary>
        private void OnMoveBoxUp(object sender)
        {
            if (IsGroupSortOnly || !allowGrouping)
            {
                return;
            }

            boxDrag = (FieldDisplayBox)sender;
            if (boxDrag.GroupLevel > 0)// group info only
            {
                return;
            }

            // Set first so that IsOkToAddGroup can refuse a fourth level; for example, with three
            // groups this becomes 4 and is rejected.
            boxDrag.GroupLevel = groups + 1;

            if (IsOkToAddGroup())
            {
                // The group box is resized to its title plus two 13-pixel button areas, scaled by
                // the DPI factor.
                boxDrag.Width = boxDrag.Description.GetTextWidth(this.Font) + (int)(13 * 2 * GlobalConstants.dpiFactor);//Account for button area: Sort/Delete
                // Closes the column gap: every box numbered at or above the old column, including
                // this one before it becomes -1, moves down by one.
                this.ColumnFunctions(ColumnFunction.FillInColumnGap, boxDrag.ColumnNumber);
                boxDrag.ColumnNumber = -1;

                // groups and groupHeaders are updated by hand because ReorderTabIndex reads groups
                // before the next Paint recounts it.
                groups++;
                groupWidth[groups] = boxDrag.Width;
                groupHeaders.Add(boxDrag.Description);
                ReorderTabIndex();
                this.Refresh();
            }
            else
            {
                boxDrag.GroupLevel = 0;
            }
        }

        /// <summary>
        /// Checks boxDrag.GroupLevel as a drop level. On refusal it shows a message and sets the
        /// level to 0, so the result is simply whether a positive level remains.
        /// </summary>
        private bool IsOkToAddGroup()
        {
            string result = string.Empty;
            if (boxDrag.GroupLevel > 3)// no 4th group levels at this time
            {
                MBMessageBox.mbMsgBox("Unable to add group field. Only three levels of grouping are allowed.");
                boxDrag.GroupLevel = 0;
            }
            else if (FieldAlreadyGrouped(boxDrag.Description, out result))
            {
                MBMessageBox.mbMsgBox("This field has already been " + result);
                boxDrag.GroupLevel = 0;
            }
            return boxDrag.GroupLevel > 0;
        }

        private bool FieldAlreadyGrouped(string desc)
        {
            string result = string.Empty;
            return FieldAlreadyGrouped(desc, out result);
        }
        /// <summary>
        /// Looks among the other boxes for one with the same description that is grouped or,
        /// failing that, sorted, and returns the word that ends the message. Boxes marked
        /// IsSelected are skipped, which leaves out the one being dragged. A match that is neither
        /// grouped nor sorted does not count.
        /// </summary>
        private bool FieldAlreadyGrouped(string desc, out string result)
        {
            result = string.Empty;

            for (int ndx = 0; ndx < this.Controls.Count; ndx++)
            {
                FieldDisplayBox box = (FieldDisplayBox)this.Controls[ndx];//Controls is IList
                if (!box.IsSelected && box.Description == desc)
                {
                    if (box.GroupLevel > 0)
                        result = "grouped.";
                    else if (box.SortLevel > 0)
                        result = "sorted.";
                    if (!string.IsNullOrEmpty(result))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends a group box back to the column area. Nothing happens in group-sort-only mode or
        /// when grouping is blocked.
        /// </summary>
        private void OnMoveBoxDown(object sender)
        {
            if (IsGroupSortOnly || !allowGrouping)
            {
                return;
            }
            //move from "groups" to left-most position of the columns
            boxDrag = (FieldDisplayBox)sender;
            MoveInToColumns();
        }

        /// <summary>
        /// A box without a column slot gets columns, the slot after the last column. Group widths
        /// and tab order are then rebuilt from the current boxes.
        /// </summary>
        private void MoveInToColumns()
        {
            if (boxDrag.ColumnNumber == -1)
            {
                boxDrag.ColumnNumber = columns;
            }
            ColumnFunctions(ColumnFunction.RebuildGroupWidths);
            ReorderTabIndex();
        }

        /// <summary>
        /// Tab order runs through the group levels first, then the columns from left to right,
        /// starting after the manager's own TabIndex. For example, TabIndex 5 with two groups gives
        /// levels 1 and 2 the indexes 6 and 7, and column 0 gets 8.
        /// </summary>
        private void ReorderTabIndex()
        {
            //start where the manager was last tabbed
            int tabStart = this.TabIndex;

            for (int ndx = 0; ndx < this.Controls.Count; ndx++)
            {
                FieldDisplayBox box = (FieldDisplayBox)this.Controls[ndx];//Controls is IList
                if (box.GroupLevel > 0)
                {
                    box.TabIndex = tabStart + box.GroupLevel;
                }
                else
                {
                    box.TabIndex = tabStart + groups + box.ColumnNumber + 1;
                }
            }
            this.Refresh();
        }

        /// <summary>
        /// A left click on a column whose description is already a group header is refused and the
        /// box deactivated. Any other left click on a column toggles sorting through the active
        /// box. A right click opens the Cancel/Delete menu, with X offset by the box's left edge to
        /// turn box coordinates into manager coordinates.
        /// </summary>
        private void OnBoxClicked(object sender, MouseEventArgs e)
        {
            FieldDisplayBox box = (FieldDisplayBox)sender;

            if (e.Button == MouseButtons.Left && box.GroupLevel < 1 && groupHeaders.Contains(box.Description))
            {
                MBMessageBox.mbMsgBox("This field has already been grouped.");
                box.IsActive = false;
            }
            else if (e.Button == MouseButtons.Left && box.GroupLevel < 1)
            {
                ColumnFunctions(ColumnFunction.SetSorting);
            }
            else if (e.Button == MouseButtons.Right)
            {
                popMenu.Show(this, new Point(e.X + box.Left, e.Y));
            }
        }

        /// <summary>
        /// Starts a drag; in group-sort-only mode only group boxes can be dragged. Capturing the
        /// mouse routes the following moves and the release to this control's handlers. SetOrigin
        /// stores every box's position so RestoreOrigin can undo the drag.
        /// </summary>
        private void OnBoxSelected(object sender, Point mouse, int groupLevel)
        {
            boxDrag = (FieldDisplayBox)sender;
            if ((IsGroupSortOnly && boxDrag.GroupLevel > 0) || !IsGroupSortOnly)
            {
                this.Capture = true;
                boxDrag.BringToFront();
                offsetX = mouse.X;
                offsetY = mouse.Y;
                ColumnFunctions(ColumnFunction.SetOrigin);
            }
        }

        /// <summary>
        /// Activating the box makes SetSorting toggle its sort level, while every inactive box
        /// loses its sort.
        /// </summary>
        private void OnSetSort(object sender)
        {
            FieldDisplayBox box = (FieldDisplayBox)sender;
            box.IsActive = true;
            ColumnFunctions(ColumnFunction.SetSorting);
        }

        /// <summary>
        /// The new offset takes effect in the repaint that follows, where it is subtracted from
        /// each column's left edge.
        /// </summary>
        internal void SetScrollOffset(int newValue)
        {
            scrollOffset = newValue;
            this.Refresh();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Removes the active box and closes the gap it leaves. For a column, higher columns shift
        /// down by one. For a group, higher levels drop by one, sort levels are refreshed against
        /// the lower group count, and the groupWidth entries shift down.
        /// </summary>
        private void OnDeleteColumn(object sender, EventArgs e)
        {
            ColumnFunctions(ColumnFunction.DeleteBox);

            if (columnDeleted > -1)
            {
                ColumnFunctions(ColumnFunction.FillInColumnGap, columnDeleted);
                columnDeleted = -1;
            }
            if (groupDeleted > 0)
            {
                groups--;
                ColumnFunctions(ColumnFunction.FillInGroupGap, groupDeleted);
                ColumnFunctions(ColumnFunction.UpdateSorting);
                RemoveWidth(groupDeleted);
                groupDeleted = 0;
            }
            this.Refresh();
        }

        /// <summary>
        /// Shifts the widths of the levels above the deleted one down one slot and clears level 3.
        /// For example, deleting level 1 with widths 100, 80 and 90 leaves 80, 90 and 0.
        /// </summary>
        private void RemoveWidth(int groupDeleted)
        {
            if (groupDeleted == 1)
            {
                groupWidth[1] = groupWidth[2];
                groupWidth[2] = groupWidth[3];
            }
            else if (groupDeleted == 2)
            {
                groupWidth[2] = groupWidth[3];
            }
            groupWidth[3] = 0;
        }

        /// <summary>
        /// Leaves every box inactive, so a later Delete finds nothing to remove.
        /// </summary>
        private void OnCancelPopMenu(object sender, EventArgs e)
        {
            ColumnFunctions(ColumnFunction.Deactivate);
        }
        #endregion

        #region Mouse Events handled on background level
        /// <summary>
        /// A click on the empty background releases any capture, so no drag continues from there.
        /// </summary>
        private void FieldDisplayManager_MouseDown(object sender, MouseEventArgs e)
        {
            this.Capture = false;
        }

        /// <summary>
        /// While dragging, the box follows the pointer and the other boxes are renumbered as it
        /// moves. Crossing barHeight switches the box between the column and group roles. Leaving
        /// the control cancels the drag through MouseUp with forceDrop set.
        /// </summary>
        private void FieldDisplayManager_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.Capture)
            {
                if (this.ClientRectangle.Contains(e.X, e.Y))
                {
                    // In group-sort-only mode, the vertical position is locked at the first move.
                    if (lockGroupY == 0 && IsGroupSortOnly)
                    {
                        lockGroupY = boxDrag.Top;
                    }
                    boxDrag.Left = e.X - offsetX;
                    if (lockGroupY == 0)
                    {
                        boxDrag.Top = e.Y - offsetY;
                    }
                    else
                    {
                        boxDrag.Top = lockGroupY;
                    }

                    // Columns area: tell the host to scroll left, scroll right or stop, depending
                    // on whether the box sticks out past either edge.
                    if (e.Y > barHeight && !IsGroupSortOnly)// below bar height, means we're in columns area
                    {
                        if (this.boxDrag.Left < 0 && this.AdjustScroll != null)
                        {
                            this.AdjustScroll(-1);
                        }
                        else if ((this.boxDrag.Left + this.boxDrag.Width) > this.Width && this.AdjustScroll != null)
                        {
                            this.AdjustScroll(1);
                        }
                        else if (this.AdjustScroll != null)
                        {
                            this.AdjustScroll(0);
                        }

                        this.Cursor = Cursors.Default;
                        int zone = GetColumnZone(e.X);

                        // The box has just crossed down from the bar. It drops its group level,
                        // which renumbers the higher levels if it started as a group, and takes a
                        // slot among the columns.
                        if (boxDrag.CameFrom == BoxArea.Groups)
                        {
                            // Level 4 marks a refused fourth group, and an origin starting with G
                            // means the box began the drag as a group.
                            if (boxDrag.GroupLevel < 4 && boxDrag.Origin.Substring(0, 1) == "G")
                            {
                                BarrierCrossedGroupsReset();
                            }
                            else
                            {
                                boxDrag.GroupLevel = 0;
                            }

                            // A different column under the pointer is taken over, and it and the
                            // later columns shift right. If the box already holds the number
                            // columns, it closes the gap and becomes the last column. Any other
                            // case inserts it as column 0.
                            if (zone > -1 && boxDrag.ColumnNumber != zone)
                            {
                                boxDrag.ColumnNumber = zone;
                                ColumnFunctions(ColumnFunction.InsertColumn, true, boxDrag.ColumnNumber);
                            }
                            else if (zone == columns)// came last
                            {
                                ColumnFunctions(ColumnFunction.FillInColumnGap, true, boxDrag.ColumnNumber);
                                boxDrag.ColumnNumber = columns - 1;
                            }
                            else // came from group to the first (left-most) column
                            {
                                boxDrag.ColumnNumber = 0;
                                ColumnFunctions(ColumnFunction.InsertColumn, true, boxDrag.ColumnNumber);
                            }
                            boxDrag.CameFrom = BoxArea.Columns;
                        }
                        else if (zone > -1 && zone != boxDrag.ColumnNumber)
                        {
                            ColumnFunctions(ColumnFunction.ShuffleColumns, true, zone);
                        }
                    }
                    else// its in the groups area
                    {
                        // Groups area: a description already grouped or sorted elsewhere shows the
                        // no-entry cursor, and the level is left as it is.
                        if (FieldAlreadyGrouped(boxDrag.Description))
                        {
                            this.Cursor = Cursors.No;
                        }
                        else if (boxDrag.GroupLevel < 1 && groups == 3)// not allowed, 3 max...
                        {
                            boxDrag.GroupLevel = 4;
                            this.Cursor = Cursors.No;
                            BarrierCrossedColumnsReset();
                        }
                        else if (boxDrag.GroupLevel < 4)
                        {
                            // The level follows the pointer's X. The first move in from the
                            // columns also frees the box's column slot.
                            boxDrag.GroupLevel = GetGroupZone(e.X);
                            if (boxDrag.CameFrom == BoxArea.Columns)
                            {
                                BarrierCrossedColumnsReset();
                            }
                        }
                        boxDrag.CameFrom = BoxArea.Groups;
                    }
                    this.Refresh();
                }
                else
                {
                    //cause the box to return to it's origin...
                    forceDrop = true;
                    FieldDisplayManager_MouseUp(sender, e);
                }
            }
        }

        /// <summary>
        /// Ends a drag. A forced drop or a refused group restores the stored positions. Otherwise
        /// the drop is committed to the group levels when the pointer is above barHeight, or to the
        /// columns. Sort levels are then refitted to the group count and the box is deselected.
        /// </summary>
        private void FieldDisplayManager_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.Capture)
            {
                this.Capture = false;
                if (forceDrop)
                {
                    // The last Paint counted this box as a group. Lowering groups to match its
                    // return to the columns keeps UpdateSorting below in step.
                    if (boxDrag.CameFrom == BoxArea.Groups && boxDrag.Origin.StartsWith("C"))
                    {
                        //if came from sub-group to left-most position of columns (shift left)
                        groups--;  
                    }
                    ColumnFunctions(ColumnFunction.RestoreOrigin);
                    forceDrop = false;
                }
                else
                {
                    // Group-sort-only: the box at the target level takes the level the dragged box
                    // started at, so the two swap.
                    if (IsGroupSortOnly)
                    {
                        ColumnFunctions(ColumnFunction.ShuffleGroups, true, boxDrag.GroupLevel);
                        ReorderTabIndex();
                    }
                    else if (e.Y < barHeight)//ensure that correct group level gets defined
                    {
                        if (IsOkToAddGroup())
                        {
                            // A column dropped into the bar pushes the boxes at or above its
                            // target level up by one.
                            if (boxDrag.Origin.StartsWith("C"))
                            {
                                ColumnFunctions(ColumnFunction.InsertGroup, true, boxDrag.GroupLevel);
                            }
                            else if (boxDrag.GroupLevel != int.Parse(boxDrag.Origin.Substring(1, 1)))
                            {
                                ColumnFunctions(ColumnFunction.ShuffleGroups, true, boxDrag.GroupLevel);
                            }
                            else
                            {
                                // Dropped back on its own level: if another box also holds that
                                // level, every other box at or above it moves up by one.
                                for (int ndx = 0; ndx < this.Controls.Count; ndx++)
                                {
                                    FieldDisplayBox box = (FieldDisplayBox)this.Controls[ndx];//Controls is IList
                                    if (!box.IsSelected && box.GroupLevel == boxDrag.GroupLevel)
                                    {
                                        EnsureNoDuplicateLevels(boxDrag.GroupLevel);
                                    }
                                }
                            }
                            ReorderTabIndex();
                        }
                        else
                        {
                            ColumnFunctions(ColumnFunction.RestoreOrigin);
                        }
                    }
                    else if (boxDrag.ColumnNumber == -1)
                    {
                        boxDrag.ColumnNumber = columns;//came from the left-most position of the groups
                    }
                    ColumnFunctions(ColumnFunction.RebuildGroupWidths);
                }
                ColumnFunctions(ColumnFunction.UpdateSorting);
                boxDrag.IsSelected = false;
                this.Cursor = Cursors.Default;
                this.Refresh();
                
            }
        }

        /// <summary>
        /// Makes room at the given level by raising every other box at or above it. For example,
        /// boxes at levels 2 and 3 become 3 and 4 when level 2 is claimed.
        /// </summary>
        private void EnsureNoDuplicateLevels(int level)
        {
            for (int ndx = 0; ndx < this.Controls.Count; ndx++)
            {
                FieldDisplayBox box = (FieldDisplayBox)this.Controls[ndx];//Controls is IList
                if (!box.IsSelected && box.GroupLevel >= level)
                {
                    box.GroupLevel++;
                }
            }
        }

        /// <summary>
        /// Takes the dragged box out of the group levels when it crosses into the columns. Levels
        /// above its starting level drop by one and groups is recounted; for example, starting at
        /// G1 with others at 2 and 3 leaves them at 1 and 2, and groups becomes 2. Nothing happens
        /// if the box is already at level 0.
        /// </summary>
        private void BarrierCrossedGroupsReset()
        {
            if (boxDrag.GroupLevel == 0)
            {
                return;
            }
            int oldLevel = int.Parse(boxDrag.Origin.Substring(1, 1));//came from group #
            boxDrag.GroupLevel = 0;
            groups = 0;

            for (int ndx = 0; ndx < this.Controls.Count; ndx++)
            {
                FieldDisplayBox box = (FieldDisplayBox)this.Controls[ndx];//Controls is IList
                if (box.GroupLevel > oldLevel)
                {
                    box.GroupLevel--;
                }
                if (box.GroupLevel > 0)
                {
                    groups++;
                }

            }
            ColumnFunctions(ColumnFunction.RebuildGroupWidths);
        }
        /// <summary>
        /// Frees the dragged box's column slot when it crosses into the bar. Higher columns shift
        /// down by one and columns is recounted. Nothing happens if the box holds no column.
        /// </summary>
        private void BarrierCrossedColumnsReset()
        {
            if (boxDrag.ColumnNumber == -1)
            {
                return;
            }
            int oldNumber = boxDrag.ColumnNumber;
            boxDrag.ColumnNumber = -1;
            columns = 0;

            for (int ndx = 0; ndx < this.Controls.Count; ndx++)
            {
                FieldDisplayBox box = (FieldDisplayBox)this.Controls[ndx];//Controls is IList
                if (box.ColumnNumber > oldNumber)
                {
                    box.ColumnNumber--;
                }
                if (box.ColumnNumber > 0)
                {
                    columns++;
                }
            }
        }
        #endregion
        #region Paint
        /// <summary>
        /// Redraws the background and lays out every box. Columns sit in a row below the bar at the
        /// summed width of the earlier columns, shifted by indent and scroll offset. Group levels
        /// sit at fixed staggered places in the bar. The selected box is only redrawn, not moved,
        /// so it stays under the pointer.
        /// </summary>
        private void FieldDisplayManager_Paint(object sender, PaintEventArgs e)
        {
            int totalWidth = 0;
            columns = 0;
            groups = GetGroupCount();
            groupHeaders.Clear();

            if (allowGrouping)
            {
                barHeight = GetBarHeight(out indent);
            }
            else
            {
                barHeight = 0;
            }

            e.Graphics.Clear(Color.FromKnownColor(KnownColor.Window));
            var borderPen = new Pen(Color.FromArgb(191, 205, 219));

            e.Graphics.DrawRectangle(borderPen, 0, 0, this.Width - 2, this.Height - 2);

            // The bar is drawn only when grouping is on and there is at least one box. With no
            // groups, a light panel holds a hint whose wording depends on the mode.
            if (allowGrouping && this.Controls.Count > 0)
            {
                SolidBrush brush = new SolidBrush(Color.DarkGray);
                e.Graphics.FillRectangle(brush, 2, 2, this.Width - 3, barHeight);
                if (groups == 0)
                {
                    brush.Color = Color.FromArgb(248, 248, 248);
                    e.Graphics.FillRectangle(brush, (int)(7 * GlobalConstants.dpiFactor), (int)(6 * GlobalConstants.dpiFactor), (int)(410 * GlobalConstants.dpiFactor), (int)(25 * GlobalConstants.dpiFactor));
                    SolidBrush fg = new SolidBrush(Color.FromKnownColor(KnownColor.ControlDarkDark));
                    var font = new Font(this.Font.Name, 10f);
                    if (IsGroupSortOnly)
                    {
                        e.Graphics.DrawString("Select a field from above to group by that field", font, fg, new Point((int)(9 * GlobalConstants.dpiFactor), (int)(7 * GlobalConstants.dpiFactor)));
                    }
                    else
                    {
                        e.Graphics.DrawString("Drag a report column here to group by that column", font, fg, new Point((int)(9 * GlobalConstants.dpiFactor), (int)(7 * GlobalConstants.dpiFactor)));
                    }
                }
            }           
            for (int ndx = 0; ndx < this.Controls.Count; ndx++)
            {
                FieldDisplayBox box = (FieldDisplayBox)this.Controls[ndx];//Controls is IList
                if (box.IsSelected)
                {
                    box.Refresh();
                }
                else if (box.GroupLevel == 0)
                {
                    box.Top = barHeight + 2;
                    // For example, with earlier columns 100 and 80 wide, indent 16 and scroll
                    // offset 30, the left edge is 180 + 16 - 30 = 166.
                    box.Left = ColumnFunctions(ColumnFunction.GetColumnLeft, box.ColumnNumber) + indent - scrollOffset;
                    columns++;

                    totalWidth += box.Width;
                }
                else if (allowGrouping)
                {
                    box.Top = GetGroupTop(box.GroupLevel);
                    box.Left = GetGroupLeft(box.GroupLevel);
                    // Levels 2 and 3 get an L-shaped connector on their left, linking them to the
                    // level above.
                    if (box.GroupLevel > 1)
                    {
                        Pen borderPenGrey = new Pen(Color.DarkBlue);
                        e.Graphics.DrawLine(borderPenGrey, box.Left - (int)(18 * GlobalConstants.dpiFactor), box.Top + (int)(20 * GlobalConstants.dpiFactor), box.Left - (int)(18 * GlobalConstants.dpiFactor), box.Top + (int)(12 * GlobalConstants.dpiFactor));
                        e.Graphics.DrawLine(borderPenGrey, box.Left - 1, box.Top + (int)(20 * GlobalConstants.dpiFactor), box.Left - (int)(18 * GlobalConstants.dpiFactor), box.Top + (int)(20 * GlobalConstants.dpiFactor));
                    }
                    groupHeaders.Add(box.Description);
                }
            }

            // The scroll range is the overflow plus 106 scaled pixels. For example, columns
            // totalling 800 in a 600-wide control give 800 - 600 + 106 = 306 at factor 1.
            if (totalWidth > ClientRectangle.Width)
            {
                if (ShowScroll != null)
                {
                    ShowScroll(true, totalWidth - this.Width + (int)(106 * GlobalConstants.dpiFactor));
                }
            }
            else if (ShowScroll != null)
            {
                ShowScroll(false, 0);
            }
        }

        /// <summary>
        /// With no groups, indent is 2 and the bar is 33 scaled pixels. Each level adds 15 scaled
        /// pixels of indent, and from two levels up the bar grows by 12 per level; 4 is treated
        /// like 3.
        /// </summary>
        private int GetBarHeight(out int indent)
        {
            switch (groups)
            {
                case 1:
                    indent = (int)(16 * GlobalConstants.dpiFactor);
                    return (int)(33 * GlobalConstants.dpiFactor);
                case 2:
                    indent = (int)(31 * GlobalConstants.dpiFactor);
                    return (int)(45 * GlobalConstants.dpiFactor);
                case 3:
                case 4:// not used, but included so we don't wigwam if it happens...
                    indent = (int)(46 * GlobalConstants.dpiFactor);
                    return (int)(57 * GlobalConstants.dpiFactor);
                default:
                    indent = 2;
                    return (int)(33 * GlobalConstants.dpiFactor);
            }
        }

        /// <summary>
        /// Each level sits 12 scaled pixels below the one before: 7, 19 and 31.
        /// </summary>
        private int GetGroupTop(int level)
        {
            switch (level)
            {
                case 2:
                    return (int)(19 * GlobalConstants.dpiFactor);
                case 3:
                    return (int)(31 * GlobalConstants.dpiFactor);
                default:
                    return (int)(7 * GlobalConstants.dpiFactor);
            }
        }

        /// <summary>
        /// Each level starts after the widths of the levels before it, plus padding. For example,
        /// at factor 1 with groupWidth[1] = 120 and groupWidth[2] = 90, level 2 starts at 146 and
        /// level 3 at 246.
        /// </summary>
        private int GetGroupLeft(int level)
        {
            switch (level)
            {
                case 2:
                    return groupWidth[1] + (int)(26 * GlobalConstants.dpiFactor);
                case 3:
                    return groupWidth[1] + groupWidth[2] + (int)(36 * GlobalConstants.dpiFactor);
                default:
                    return (int)(16 * GlobalConstants.dpiFactor);
            }
        }
        #endregion

        #region ColumnFunctions
        private int ColumnFunctions(ColumnFunction colFunction)
        {
            return ColumnFunctions(colFunction, false, 0);
        }
        private int ColumnFunctions(ColumnFunction colFunction, int colNumber)
        {
            return ColumnFunctions(colFunction, false, colNumber);
        }
        /// <summary>
        /// Applies one operation to every box, skipping the selected box when ignoreDrag is true.
        /// colNumber is a column number or a group level, depending on the operation. Only
        /// GetColumnLeft produces a value; every other case returns 0.
        /// </summary>
        private int ColumnFunctions(ColumnFunction colFunction, bool ignoreDrag, int colNumber)
        {
            int gotLeft = 0;
            for (int ndx = 0; ndx < this.Controls.Count; ndx++)
            {
                FieldDisplayBox box = (FieldDisplayBox)this.Controls[ndx];//Controls is IList
                if (ignoreDrag && box.IsSelected)
                {
                    //skip this one...
                    continue;
                }
                else switch (colFunction)
                    {
                        case ColumnFunction.Deactivate:
                            box.IsActive = false;
                            break;
                        case ColumnFunction.DeleteBox:
                            if (box.IsActive)
                            {
                                this.columnDeleted = box.ColumnNumber;
                                this.groupDeleted = box.GroupLevel;
                                this.Controls.RemoveAt(ndx);
                            }
                            break;
                        case ColumnFunction.FillInColumnGap:
                            // For example, deleting column 2 turns columns 3 and 4 into 2 and 3.
                            if (box.ColumnNumber >= colNumber)
                            {
                                box.ColumnNumber -= 1;
                            }
                            break;
                        case ColumnFunction.FillInGroupGap:
                            if (box.GroupLevel > colNumber)
                            {
                                box.GroupLevel -= 1;
                            }
                            break;
                        case ColumnFunction.GetColumnLeft:
                            // Sums the widths of columns numbered before colNumber. For example,
                            // widths 100, 80 and 120 give 0, 100 and 180 for columns 0, 1 and 2.
                            if (box.ColumnNumber > -1 && box.ColumnNumber < colNumber)
                            {
                                gotLeft += box.Width;
                            }
                            break;
                        case ColumnFunction.InsertColumn:
                            // Opens slot colNumber by moving it and every later column right by
                            // one.
                            if (box.ColumnNumber >= colNumber && box.ColumnNumber < this.Controls.Count)
                            {
                                box.ColumnNumber++;
                            }
                            break;
                        case ColumnFunction.InsertGroup:
                            if (box.GroupLevel >= colNumber)
                            {
                                box.GroupLevel++;
                            }
                            break;
                        case ColumnFunction.RebuildGroupWidths:
                            //refresh widths of group levels
                            if (box.GroupLevel > 0 && box.GroupLevel < 4)
                            {
                                groupWidth[box.GroupLevel] = box.Width;
                            }
                            break;
                        case ColumnFunction.RestoreOrigin:
                            // Origin is C followed by a column number or G followed by a group
                            // level, as written by SetOrigin.
                            if (box.Origin.StartsWith("C"))
                            {
                                box.ColumnNumber = int.Parse(box.Origin.Substring(1));
                                box.GroupLevel = 0;
                                box.CameFrom = BoxArea.Columns;
                            }
                            else
                            {
                                box.GroupLevel = int.Parse(box.Origin.Substring(1));
                                box.ColumnNumber = -1;
                                box.CameFrom = BoxArea.Groups;
                            }
                            break;
                        case ColumnFunction.SetOrigin:
                            if (box.ColumnNumber > -1)
                            {
                                box.Origin = "C" + box.ColumnNumber.ToString();
                                box.CameFrom = BoxArea.Columns;
                            }
                            else
                            {
                                box.Origin = "G" + box.GroupLevel.ToString();
                                box.CameFrom = BoxArea.Groups;
                            }
                            break;
                        // Each active box toggles between unsorted and the level after the last
                        // group, and is then deactivated; every inactive box loses its sort.
                        case ColumnFunction.SetSorting:
                            if (box.IsActive)
                            {
                                if (box.SortLevel > 0)
                                {
                                    box.SortLevel = 0;
                                }
                                else
                                {
                                    box.SortLevel = groups + 1;//+1 is used for "sort only" funcitonality
                                }
                                box.IsActive = false;
                            }
                            else
                            {
                                box.SortLevel = 0;
                            }
                            box.Refresh();
                            break;
                        // The box holding colNumber takes the dragged box's number, or the slot
                        // after the last column if the dragged box has none, and the dragged box
                        // takes colNumber.
                        case ColumnFunction.ShuffleColumns:
                            if (box.ColumnNumber == colNumber)
                            {
                                if (boxDrag.ColumnNumber == -1)
                                    box.ColumnNumber = columns;//came from group to the first (left-most) column
                                else
                                    box.ColumnNumber = boxDrag.ColumnNumber;
                                boxDrag.ColumnNumber = colNumber;
                            }
                            break;
                        // The box at the target level takes the level the dragged box started at.
                        case ColumnFunction.ShuffleGroups:
                            if (box.GroupLevel == colNumber)
                            {
                                box.GroupLevel = int.Parse(boxDrag.Origin.Substring(1));
                            }
                            break;
                        case ColumnFunction.UpdateSorting:
                            // Keeps each sorted box just past the group levels, capped at 4.
                            if (box.SortLevel > 0)
                            {
                                box.SortLevel = Math.Min(4, groups + 1); //-- SCR 139116 - System.Windows.Forms.Control.set_TabIndex(Int32 value) TabIndex was Int32.MaxValue
                            }
                            break;
                        default:
                            break;
                    }
            }
            return gotLeft;
        }

        #endregion

        #region Zone calculations
        /// <summary>
        /// Returns the column whose span holds mouseX, ignoring the dragged box. It returns columns
        /// when mouseX lies past the right edge of every column checked, and -1 otherwise, for
        /// instance exactly on a boundary.
        /// </summary>
        private int GetColumnZone(int mouseX)
        {
            int totalWidth = 0;
            for (int ndx = 0; ndx < this.Controls.Count; ndx++)
            {
                FieldDisplayBox box = (FieldDisplayBox)this.Controls[ndx];//Controls is IList
                if (!box.IsSelected && box.ColumnNumber != -1)
                {
                    totalWidth = Math.Max(box.Right, totalWidth);
                    if (mouseX > box.Left && mouseX < (box.Left + box.Width))
                    {
                        return box.ColumnNumber;
                    }
                }
            }
            if (mouseX > totalWidth)// came last...
            {
                return columns;
            }
            return -1;
        }

        /// <summary>
        /// Maps mouseX to a group level; with no groups the answer is 1. Each level before the last
        /// covers its width plus 18 scaled pixels, and anything further right is the last level.
        /// For example, at factor 1 with three groups and widths 120 and 90, x under 138 is level
        /// 1, under 246 is level 2, and otherwise level 3.
        /// </summary>
        private int GetGroupZone(int mouseX)
        {
            if (groups == 0)
            {
                return 1;
            }
            int pos = 0;
            int XPAD = (int)(18 * GlobalConstants.dpiFactor);
            for (int ndx = 1; ndx < groups; ndx++)
            {
                pos += (groupWidth[ndx] + XPAD);
                if (mouseX < pos)
                {
                    return ndx;
                }
            }
            return groups;
        }
        #endregion

        #region Public public
        /// <summary>
        /// usage in account history where they add custom columns
        /// </summary>
        /// <returns></returns>
        internal List<FieldDisplayBox> GetAllFields()
        {
            // Returns every box, groups and columns alike, in child order.
            List<FieldDisplayBox> list = new List<FieldDisplayBox>();
            for (int ndx = 0; ndx < this.Controls.Count; ndx++)
            {
                list.Add((FieldDisplayBox)this.Controls[ndx]);
            }
            return list;
        }

        #endregion

        /// <summary>
        /// When true, only the group levels can be reordered: columns cannot be moved or dropped
        /// on, and a dragged group box keeps its vertical position.
        /// </summary>
        public bool IsGroupSortOnly { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FieldDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9.0F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FieldDisplayManager";
            this.Size = new System.Drawing.Size(225, 148);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FieldDisplayManager_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FieldDisplayManager_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FieldDisplayManager_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FieldDisplayManager_MouseUp);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
