namespace ZalriRix.MasterBuilder.UIManagement
{
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// <see cref="CustomDataGridViewRowHeaderCell" /> implements a custom DataGridViewRowHeaderCell class.
  /// </summary>
  public class CustomDataGridViewRowHeaderCell : DataGridViewRowHeaderCell
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CustomDataGridViewRowHeaderCell" /> class.
    /// </summary>
    public CustomDataGridViewRowHeaderCell()
    {
      // No implementation
    }

    /// <summary>
    /// Overridden -  See the documentation on the <see cref="DataGridViewRowHeaderCell.PaintErrorIcon" /> class.
    /// </summary>
    /// <param name="graphics">a <see cref="Graphics" /> object.</param>
    /// <param name="clipBounds">a <see cref="Rectangle" /> object that represents the area of the row header cell that has been invalidated.</param>
    /// <param name="cellValueBounds">a <see cref="Rectangle" /> that represents the bounds of the row header cell's value.</param>
    /// <param name="errorText">an error message that describes the error.</param>
    protected override void PaintErrorIcon(Graphics graphics, Rectangle clipBounds, Rectangle cellValueBounds, string errorText)
    {
      // no implementation - We don't need to paint the error icon as we are now painting the Row Headers
    }

    /// <summary>
    /// Overridden -  See the documentation on the <see cref="DataGridViewRowHeaderCell.PaintBorder" /> class.
    /// </summary>
    /// <param name="graphics">The <see cref="Graphics" /> Object.</param>
    /// <param name="clipBounds">a <see cref="Rectangle" /> object that represents the area of the row header cell that has been invalidated.</param>
    /// <param name="bounds">a <see cref="Rectangle" /> object that specifies the cell bounds.</param>
    /// <param name="cellStyle">a <see cref="DataGridViewCellStyle" /> object that contains style information about the cell.</param>
    /// <param name="advancedBorderStyle">a <see cref="DataGridViewAdvancedBorderStyle" /> object that represents the border style to use. </param>
    protected override void PaintBorder(Graphics graphics, Rectangle clipBounds, Rectangle bounds, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle)
    {
      // No implementation
    }

    /// <summary>
    /// Overridden -  See the documentation on the <see cref="DataGridViewRowHeaderCell.Paint" /> class.
    /// </summary>
    /// <param name="graphics">The <see cref="Graphics" /> object.</param>
    /// <param name="clipBounds">a <see cref="Rectangle" /> object that represents the area of the row header cell that has been invalidated.</param>
    /// <param name="cellBounds">a <see cref="Rectangle" /> object that represents the bounds of the row header cell.</param>
    /// <param name="rowIndex">the zero-based row index of the row header cell.</param>
    /// <param name="cellState">a bitwise combination of the <see cref="DataGridViewElementStates" /> values that indicates the state of the cell.</param>
    /// <param name="value">the data that fills the cell.</param>
    /// <param name="formattedValue">the user interface (UI) representation of the data.</param>
    /// <param name="errorText">an error message that describes a problem with the cell contents.</param>
    /// <param name="cellStyle">a <see cref="DataGridViewCellStyle" /> cellStyle object that contains style information about the cell.</param>
    /// <param name="advancedBorderStyle">a <see cref="DataGridViewAdvancedBorderStyle" /> advancedBorderStyle object that represents the border style to use. </param>
    /// <param name="paintParts">a bitwise combination of the <see cref="DataGridViewPaintParts" /> values that specifies which parts of the cell need to be painted.</param>
    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
    {
      // Paint Row Headers with a custom paint
      Rectangle rect = cellBounds;
      // Shift the cell one pixel up and left so its one-pixel outline overlaps the neighbouring
      // header's edge, giving one shared line between rows instead of a doubled one.
      rect.X -= 1;
      rect.Y -= 1;

      // create working control and current cell flags.
      bool working = ((MBGrid)this.DataGridView.Parent).IsGridWorkingControl;
      // A null current cell means no row is current, so the flag stays false rather than throwing.
      bool cellInRow = this.DataGridView.CurrentCell != null && this.DataGridView.CurrentCell.OwningRow.Index == rowIndex;
      bool inSpecialSelection = ((CustomDataGridView)this.DataGridView).IsRowInCustomMultiSelection(rowIndex);

      // fill rectangle
      bool highlight = false;
      // Highlighting needs both conditions: the grid must be the working control, and the row must
      // be current or in the custom multi-selection.
      if (working && (cellInRow || inSpecialSelection))
      {
        // If ControlLight and ControlText resolve to the same colour, as in some high-contrast
        // themes, text drawn on a ControlLight fill would vanish, so fall back to the Highlight
        // pair.
        if (SystemColors.ControlLight.ToArgb() != SystemColors.ControlText.ToArgb())
        {
          graphics.FillRectangle(SystemBrushes.ControlLight, rect);
        }
        else
        {
          graphics.FillRectangle(SystemBrushes.Highlight, rect);
          // Record the fallback so the text is drawn in HighlightText, which is paired with the
          // Highlight fill.
          highlight = true; // If the theme colors coincide - use a different highlighting approach
        }
      }
      else
      {
        graphics.FillRectangle(SystemBrushes.Control, rect);
      }

      // The pen is drawn after the fill so the outline sits on top of it.
      using (Pen gridColorPen = new Pen(SystemColors.ControlDark))
      {
        // draw outer border
        graphics.DrawRectangle(gridColorPen, rect);
      }

      // Same condition as the fill: a two-pixel dark line on the right edge marks the active row
      // next to the data cells.
      if (working && (cellInRow || inSpecialSelection))
      {
        using (Pen gridColorPenDark = new Pen(SystemColors.ControlDarkDark, 2.0F))
        {
          // draw line on right border side
          graphics.DrawLine(
            gridColorPenDark,
            new Point(rect.Right, rect.Top + 1),
            new Point(rect.Right, rect.Bottom));
        }
      }

      // Add GridName to the Actual header
      string gridName = this.Value == null ? string.Empty : this.Value.ToString();
      // A null or empty value leaves only the background and border.
      if (!string.IsNullOrEmpty(gridName))
      {
        // Insets of 3 px on the left and 1 px at the top keep the text off the border; e.g. a
        // 40x22 cell gives a 37x21 text area starting at (x+3, y+1).
        float textWidth = rect.Width - 3;
        float textHeigth = rect.Height - 1;

        // Create the RectangleF with the defined width and height
        RectangleF rectF = new RectangleF(rect.X + 3, rect.Y + 1, textWidth, textHeigth);

        // Calculate the height of the text to center it vertically
        Font font = Style.Font ?? this.DataGridView.DefaultCellStyle.Font;
        // The band is as tall as the measured text and centred in the text area; e.g. area height
        // 21, text height 15 gives a top of Top + 3.
        var gGridName = graphics.MeasureString(gridName, font);
        var textHeight = gGridName.Height;
        var verticalCenter = rectF.Top + (rectF.Height - textHeight) / 2;

        // Set the text to be centered vertically
        var centeredRect = new RectangleF(rectF.Left, verticalCenter, rectF.Width, textHeight);

        // GenericTypographic is a shared instance; the converter receives it and its result is
        // used in its place.
        StringFormat stringFormat = StringFormat.GenericTypographic;
        stringFormat = CustomDataGridViewCommon.ConvertDataGridAlignmentToStringFormatAlignment(stringFormat, Style.Alignment);

        // depending on the highlighting approach, draw the string accordingly.
        if (highlight)
        {
          using (SolidBrush brush = new SolidBrush(SystemColors.HighlightText))
          {
            // draw the string
            graphics.DrawString(gridName, font, brush, centeredRect, stringFormat);
          }
        }
        else
        {
          using (SolidBrush brush = new SolidBrush(SystemColors.ControlText))
          {
            // draw the string
            graphics.DrawString(gridName, font, brush, centeredRect, stringFormat);
          }
        }
      }
    }
  }
}
