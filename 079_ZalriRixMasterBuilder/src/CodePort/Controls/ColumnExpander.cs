/*
 * A small WinForms toggle control that draws two chevrons: they point right while collapsed and
 * left while expanded. A click raises the collapse or expand event with the stored Column index,
 * flips IsExpanded, swaps the tooltip text and repaints. Hovering tints the background Azure, and
 * leaving restores the system Control colour. InitializeComponent wires these handlers and creates
 * the tooltip inside components, which Dispose releases.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
  public class ColumnExpander : UserControl
  {
    private IContainer components;
    private ToolTip toolTip1;

    public delegate void ExpandColumnEventHandler(ExpanderEventArgs e);
    public event ExpandColumnEventHandler OnExpandColumn;

    public delegate void CollapseColumnEventHandler(ExpanderEventArgs e);
    public event CollapseColumnEventHandler OnCollapseColumn;

    public bool IsExpanded { get; set; }
    public int Column { get; set; }

    public ColumnExpander()
    {
      InitializeComponent();
      IsExpanded = false;
      // Column stays -1 in every event's args unless the host assigns an index after construction.
      Column = -1;
    }

    #region Mouse events

    private void ColumnExpander_MouseEnter(object sender, EventArgs e)
    {
      this.BackColor = Color.Azure;
    }

    private void ColumnExpander_MouseLeave(object sender, EventArgs e)
    {
      this.BackColor = Color.FromKnownColor(KnownColor.Control);
    }

    private void ColumnExpander_MouseClick(object sender, MouseEventArgs e)
    {
      // State changes only when the matching event has a subscriber; otherwise IsExpanded and the
      // tooltip stay as they were, though the control still repaints.
      if (IsExpanded && OnCollapseColumn != null)
      {
        OnCollapseColumn(new ExpanderEventArgs(Column));
        IsExpanded = false;
        toolTip1.SetToolTip(this, "Click to expand column");
      }
      else if (!IsExpanded && OnExpandColumn != null)
      {
        OnExpandColumn(new ExpanderEventArgs(Column));
        IsExpanded = true;
        toolTip1.SetToolTip(this, "Click to collapse column");
      }

      this.Invalidate();

    }

    #endregion

    private void ColumnExpander_Paint(object sender, PaintEventArgs e)
    {
      // Make sure control maintains fixed height/width
      this.Height = 11;
      this.Width = 14;

      // Check expander state.  
      // If expanded...
      if (IsExpanded)
        DrawLeftArrows(e.Graphics);
      else
        DrawRightArrows(e.Graphics);
    }

    private void DrawLeftArrows(Graphics g)
    {
      using (Pen p = new Pen(Color.Gray))
      {
        Point[] points;

        points = GetLeftArrowLinePoints(6);
        g.DrawLines(p, points);

        points = GetLeftArrowLinePoints(10);
        g.DrawLines(p, points);

        // The lighter strokes overlay the two gray outlines, using fixed coordinates that match
        // the chevrons built at x = 6 and 10.
        p.Color = Color.LightGray;
        g.DrawLine(p, 11, 3, 9, 5);
        g.DrawLine(p, 9, 5, 11, 7);
        g.DrawLine(p, 7, 3, 5, 5);
        g.DrawLine(p, 5, 5, 7, 7);
      }
    }

    private void DrawRightArrows(Graphics g)
    {
      using (Pen p = new Pen(Color.Gray))
      {
        Point[] points;

        points = GetRightArrowLinePoints(3);
        g.DrawLines(p, points);

        points = GetRightArrowLinePoints(7);
        g.DrawLines(p, points);

        p.Color = Color.LightGray;
        g.DrawLine(p, 7, 3, 9, 5);
        g.DrawLine(p, 9, 5, 7, 7);
        g.DrawLine(p, 3, 3, 5, 5);
        g.DrawLine(p, 5, 5, 3, 7);
      }
    }

    /// <summary>
    /// Traces a closed chevron two pixels thick: for x = 6 the path runs (6,2) to (3,5) to (6,8),
    /// steps right to (7,8), then back through (4,5) to (7,2), so its tips sit at x 3 and 4.
    /// </summary>
    private Point[] GetLeftArrowLinePoints(int x)
    {
      Point[] points = {
                           new Point(x, 2),
                           new Point(x - 3, 5),
                           new Point(x, 8),
                           new Point(x + 1, 8),
                           new Point(x - 2, 5),
                           new Point(x + 1, 2),
                       };
      return points;
    }

    /// <summary>
    /// Mirror of the left version: for x = 3 the tips land at (6,5) and (7,5), and the second
    /// chevron at x = 7 sits four pixels further right.
    /// </summary>
    private Point[] GetRightArrowLinePoints(int x)
    {
      Point[] points = {
                           new Point(x, 2),
                           new Point(x + 3, 5),
                           new Point(x, 8),
                           new Point(x + 1, 8),
                           new Point(x + 4, 5),
                           new Point(x + 1, 2),
                       };
      return points;
    }

    protected override void Dispose(bool disposing)
    {
      // components owns toolTip1, so disposing it also releases the tooltip.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new Container();
      this.toolTip1 = new ToolTip(this.components);
      this.SuspendLayout();
      // 
      // ColumnExpander
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Name = "ColumnExpander";
      this.Size = new Size(14, 11);
      this.toolTip1.SetToolTip(this, "Click to expand column");
      this.MouseLeave += new EventHandler(this.ColumnExpander_MouseLeave);
      this.Paint += new PaintEventHandler(this.ColumnExpander_Paint);
      this.MouseClick += new MouseEventHandler(this.ColumnExpander_MouseClick);
      this.MouseEnter += new EventHandler(this.ColumnExpander_MouseEnter);
      this.ResumeLayout(false);
    }
  }
}
