/*
 * Draws one tab of a strip from three fields and keeps two of them consistent: selecting a tab
 * clears its highlight, and every title or flag change invalidates, so OnPaint always redraws from
 * the current fields. When the pointer leaves, the highlight is cleared before OnTabLeave is
 * raised, so listeners see the tab already unshaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// One tab of the desktop's BigTab strip: shows its title, drawn raised when selected and
    /// shaded while highlighted, and tells the strip when the pointer leaves it.
    /// </summary>
    public class Tab : UserControl
    {
        public delegate void TabLeaveEventHandler();
        public event TabLeaveEventHandler OnTabLeave;

        private string _title;
        private bool _isSelected;
        private bool _isHighlight;

        public Tab()
        {
            // Double buffering with user painting avoids flicker, and ResizeRedraw repaints the
            // whole tab on a size change, because the title is centred in the full client area.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        /// <summary>Position of the tab in the strip.</summary>
        public int ID { get; set; }

        public string Title
        {
            get { return _title; }
            set { _title = value; Invalidate(); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            // Selection wins over highlight, so a selected tab is never left shaded. IsHighlight
            // can still be set true later, but paint ignores it while the tab is selected.
            set { _isSelected = value; if (value) _isHighlight = false; Invalidate(); }
        }

        public bool IsHighlight
        {
            get { return _isHighlight; }
            set { _isHighlight = value; Invalidate(); }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            IsHighlight = false;
            if (OnTabLeave != null) OnTabLeave();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // One pixel comes off each size because DrawRectangle covers width+1 by height+1
            // pixels. A 100×30 tab gets a 99×29 rectangle, which keeps the border inside the
            // control.
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            // The background follows a fixed order: selected gives the window colour, otherwise
            // highlighted gives light blue, otherwise the control colour.
            Color back = _isSelected ? SystemColors.Window : (_isHighlight ? Color.LightBlue : SystemColors.Control);
            using (SolidBrush b = new SolidBrush(back))
                e.Graphics.FillRectangle(b, r);
            using (Pen p = new Pen(Color.DimGray, _isSelected ? 2 : 1))
                e.Graphics.DrawRectangle(p, r);
            TextRenderer.DrawText(e.Graphics, _title ?? string.Empty, Font, r, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
