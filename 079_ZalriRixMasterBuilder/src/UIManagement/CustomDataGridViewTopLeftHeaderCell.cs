using System;
using System.Windows.Forms;
using System.Drawing;


namespace ZalriRix.MasterBuilder.UIManagement
{
  /// <summary>
  /// Corner cell drawn as a flat, bordered label that matches the custom row headers.
  /// </summary>
  public class CustomDataGridViewTopLeftHeaderCell : DataGridViewTopLeftHeaderCell
  {

    public CustomDataGridViewTopLeftHeaderCell()
      : base()
    {
    }

    /// <summary>
    /// Overridden -  See the documentation on the <see cref="DataGridViewTopLeftHeaderCell.Paint"/> class.
    /// </summary>
    /// <param name="graphics">The <see cref="Graphics"/> object.</param>
    /// <param name="clipBounds">a <see cref="Rectangle"/> object that represents the area of the row header cell that has been invalidated.</param>
    /// <param name="cellBounds">a <see cref="Rectangle"/> object that represents the bounds of the row header cell.</param>
    /// <param name="rowIndex">the zero-based row index of the row header cell.</param>
    /// <param name="dataGridViewElementState">a bitwise combination of the <see cref="DataGridViewElementStates"/> values that indicates the state of the cell.</param>
    /// <param name="value">the data that fills the cell.</param>
    /// <param name="formattedValue">the user interface (UI) representation of the data.</param>
    /// <param name="errorText">an error message that describes a problem with the cell contents.</param>
    /// <param name="cellStyle">a <see cref="DataGridViewCellStyle"/> cellStyle object that contains style information about the cell.</param>
    /// <param name="advancedBorderStyle">a <see cref="DataGridViewAdvancedBorderStyle"/> advancedBorderStyle object that represents the border style to use. </param>
    /// <param name="paintParts">a bitwise combination of the <see cref="DataGridViewPaintParts"/> values that specifies which parts of the cell need to be painted.</param>
    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
    {
      // The base painting runs first and is then painted over entirely by the fill below, so only
      // this class's drawing shows.
      base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

      // The same one-pixel up-left shift as the row headers, so the corner outline lines up with
      // theirs.
      Rectangle rect = cellBounds;
      rect.Y -= 1;
      rect.X -= 1;

      graphics.FillRectangle(SystemBrushes.Control, rect);

      using (Pen gridColorPen = new Pen(SystemColors.ControlDark))
      {
        graphics.DrawRectangle(gridColorPen, rect);
      }

      // A null value becomes an empty string, which skips the text.
      string headerText = null == this.Value ? String.Empty : this.Value.ToString();

      // Fall back to the grid's default font when this cell's style sets none.
      Font font = this.Style.Font ?? this.DataGridView.DefaultCellStyle.Font;

      if (!String.IsNullOrEmpty(headerText))
      {
        // Text starts 3 px in and 2 px down from the shifted bounds, with no vertical centring,
        // unlike the row headers.
        RectangleF rectf = new RectangleF(rect.X + 3, rect.Y + 2, rect.Width - 3, rect.Height - 1);
        // A copy is taken so that adding NoWrap leaves the shared GenericTypographic instance
        // unchanged.
        StringFormat strfmt = new StringFormat(StringFormat.GenericTypographic);
        // NoWrap keeps the label on one line; text wider than the cell is cut off at its edge
        // instead of wrapping.
        strfmt.FormatFlags |= StringFormatFlags.NoWrap;
        strfmt = CustomDataGridViewCommon.ConvertDataGridAlignmentToStringFormatAlignment(strfmt, Style.Alignment);
        using (SolidBrush solidColorTextBrush = new SolidBrush(SystemColors.ControlText))
        {
          graphics.DrawString(headerText, font, solidColorTextBrush, rectf, strfmt);
        }
      }
    }

  }
}
