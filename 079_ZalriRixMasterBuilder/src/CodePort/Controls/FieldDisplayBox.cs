/*
 * A self-painting box for one report field that turns mouse presses and keys into events for its
 * owner to act on. The description is drawn on the left, and two small buttons marked "S" and "X"
 * are drawn at the right edge. The button rectangles are recomputed from the current client size
 * on every use, so what is painted and what a press hits always match. The box changes only its
 * own flags (IsActive, IsSelected); any moving, deleting or sorting is up to the handlers of its
 * events. Being focused and being active both turn on the highlight, which is why the IsActive
 * setter and the focus changes all repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// One field of a FieldDisplayManager: a box showing the field's description, either as a
    /// column (ColumnNumber 0 or more) or as a group (GroupLevel 1 to 3). Its right end holds two
    /// 13 px buttons, sort and delete. A left press elsewhere starts a drag (BoxSelected), a right
    /// press asks for the menu (BoxClicked), and the arrow keys, Delete and Space do the same
    /// without the mouse.
    /// </summary>
    public class FieldDisplayBox : UserControl
    {
        /// <summary>
        /// Set once in the constructor; in OnPaint it aligns the description to the right or to the
        /// left.
        /// </summary>
        private readonly bool isRightJustified;
        private int sortLevel;
        private bool isActive;

        public event BoxSelectedEventHandler BoxSelected;
        public event BoxClickedEventHandler BoxClicked;
        public event BoxDeletedEventHandler BoxDeleted;
        public event MoveRightEventHandler MoveRight;
        public event MoveLeftEventHandler MoveLeft;
        public event MoveUpEventHandler MoveUp;
        public event MoveDownEventHandler MoveDown;
        public event SetSortEventHandler SetSort;

        public FieldDisplayBox(string tableDotField, string description, int width, bool isRightJustified, int groupLevel)
        {
            this.TableDotField = tableDotField;
            this.Description = description;
            this.isRightJustified = isRightJustified;
            this.GroupLevel = groupLevel;
            this.Width = width;
            // The height is 20 scaled by dpiFactor, then truncated; a factor of 1.5 gives 30.
            this.Height = (int)(20 * GlobalConstants.dpiFactor);
            this.Origin = string.Empty;
            // A group level above zero counts the box as coming from the Groups area; zero or less
            // counts it as coming from Columns.
            this.CameFrom = groupLevel > 0 ? BoxArea.Groups : BoxArea.Columns;
            // TabStop lets the box take keyboard focus, which OnKeyDown needs before it can raise
            // the move, delete and menu events.
            this.TabStop = true;
            this.DoubleBuffered = true;
            this.BorderStyle = BorderStyle.FixedSingle;
        }

        public string TableDotField { get; private set; }
        public string Description { get; private set; }
        public int ColumnNumber { get; set; }
        public int GroupLevel { get; set; }
        /// <summary>"C" and the column number, or "G" and the group level, where a drag began.</summary>
        public string Origin { get; set; }
        public BoxArea CameFrom { get; set; }
        /// <summary>True while the box is being dragged.</summary>
        public bool IsSelected { get; set; }

        /// <summary>The box the next sort or delete applies to.</summary>
        public bool IsActive
        {
            get { return isActive; }
            // Repaints at once so the highlight follows the new value.
            set { isActive = value; this.Invalidate(); }
        }

        /// <summary>Zero when the field does not sort the report; otherwise its sort level.</summary>
        public int SortLevel
        {
            get { return sortLevel; }
            // Repaints so the sort button's pushed look follows the new value.
            set { sortLevel = value; this.Invalidate(); }
        }

        private int ButtonWidth
        {
            // The width is 13 scaled by dpiFactor and truncated; a factor of 1.5 gives 19.
            get { return (int)(13 * GlobalConstants.dpiFactor); }
        }

        private Rectangle SortButton
        {
            // The sort button sits just left of the delete button: with a client width of 200 and
            // a button width of 13, it starts at x 174.
            get { return new Rectangle(this.ClientSize.Width - 2 * ButtonWidth, 0, ButtonWidth, this.ClientSize.Height); }
        }

        private Rectangle DeleteButton
        {
            // The delete button covers the last ButtonWidth pixels; with a width of 200 and a
            // button width of 13, it starts at x 187.
            get { return new Rectangle(this.ClientSize.Width - ButtonWidth, 0, ButtonWidth, this.ClientSize.Height); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // The text area starts 2 px in and stops 2 px before the sort button. Math.Max keeps
            // its width at zero when the box is narrower than two buttons plus 4 px.
            Rectangle text = new Rectangle(2, 0, Math.Max(0, this.ClientSize.Width - 2 * ButtonWidth - 4), this.ClientSize.Height);
            if (isActive || this.Focused)
            {
                g.FillRectangle(SystemBrushes.Highlight, text);
            }
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine
                | (isRightJustified ? TextFormatFlags.Right : TextFormatFlags.Left);
            TextRenderer.DrawText(g, this.Description, this.Font, text,
                (isActive || this.Focused) ? SystemColors.HighlightText : this.ForeColor, flags);

            // The sort button looks pushed while SortLevel is above zero.
            ControlPaint.DrawButton(g, SortButton, sortLevel > 0 ? ButtonState.Pushed : ButtonState.Normal);
            TextRenderer.DrawText(g, "S", this.Font, SortButton, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            ControlPaint.DrawButton(g, DeleteButton, ButtonState.Normal);
            TextRenderer.DrawText(g, "X", this.Font, DeleteButton, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Focus is taken first so that the focus highlight and any later keys belong to this
            // box.
            this.Focus();
            if (e.Button == MouseButtons.Right)
            {
                this.IsActive = true;
                BoxClicked?.Invoke(this, e);
            }
            else if (e.Button == MouseButtons.Left)
            {
                // These hit tests use the same rectangles as painting. The two rectangles do not
                // overlap, so at most one button matches a press.
                if (SortButton.Contains(e.Location))
                {
                    // The press only raises SetSort; SortLevel changes only when a handler sets
                    // it.
                    SetSort?.Invoke(this);
                }
                else if (DeleteButton.Contains(e.Location))
                {
                    this.IsActive = true;
                    BoxDeleted?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    this.IsSelected = true;
                    // The location is in the box's own coordinates, not the parent's.
                    BoxSelected?.Invoke(this, e.Location, this.GroupLevel);
                }
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Arrow keys would normally move focus between controls; reporting them as input keys
            // lets them reach OnKeyDown.
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;
                default:
                    return base.IsInputKey(keyData);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Left:
                    MoveLeft?.Invoke(this);
                    break;
                case Keys.Right:
                    MoveRight?.Invoke(this);
                    break;
                case Keys.Up:
                    MoveUp?.Invoke(this);
                    break;
                case Keys.Down:
                    MoveDown?.Invoke(this);
                    break;
                case Keys.Delete:
                    this.IsActive = true;
                    BoxDeleted?.Invoke(this, EventArgs.Empty);
                    break;
                case Keys.Space:
                    this.IsActive = true;
                    // Space raises BoxClicked with a made-up left-button, single-click argument at
                    // (0,0), so handlers get no real pointer position.
                    BoxClicked?.Invoke(this, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    break;
                default:
                    // Other keys return before Handled is set, so they keep their normal
                    // processing.
                    return;
            }
            e.Handled = true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Repaints because gaining or losing focus alone switches the highlight on or off.
            this.Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.Invalidate();
        }
    }
}
