/*
 * Draws a grid of named colors, fourteen to a row, with a footer band that names the chosen color,
 * and lets the user pick one with the mouse. The color list is built lazily. A dictionary keyed by
 * KnownColor holds one ColorSquare per color, with its rectangle and its hover and selection
 * flags. That dictionary is rebuilt on every resize, and is built on first paint if no resize has
 * happened yet. Mouse moves set hover flags, a mouse release selects the square under the pointer,
 * and a double-click raises SelectAndClose. Each paint is composed in an offscreen bitmap and
 * copied to the screen in one call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement.Drawing;

namespace ZalriRix.MasterBuilder.UIManagement
{
  /// <summary>
  /// Selection is tracked as a KnownColor, with KnownColor.Transparent meaning nothing is selected;
  /// Transparent is not in the built-in list, so it never matches a square.
  /// </summary>
  public class ColorPickerControl : UserControl
  {
    #region Constants

    /// <summary>
    /// Pixel gap between squares and around the grid edge; a row of 14 squares has 15 gaps, so
    /// horizontal margins take 4 * 15 = 60 pixels.
    /// </summary>
    private static readonly int COLOR_SQUARE_MARGIN_WIDTH = 4;
    private static readonly int COLOR_SQUARE_MARGIN_HEIGHT = 4;
    /// <summary>
    /// Grid width in squares; the built-in list of 140 colors fills exactly 10 rows.
    /// </summary>
    private static readonly int COLOR_SQUARES_PER_ROW = 14;
    /// <summary>
    /// Lower bounds on square size; layout clamps up to these, so in a small control the grid can
    /// extend past the client area.
    /// </summary>
    private static readonly int COLOR_SQUARE_MINIMUM_WIDTH = 16;
    private static readonly int COLOR_SQUARE_MINIMUM_HEIGHT = 16;
    /// <summary>
    /// Height reserved at the bottom for the selected color's name; it is subtracted before the
    /// remaining height is shared among the rows.
    /// </summary>
    private static readonly int COLOR_SQUARE_FOOTER_HEIGHT = 40;
    #endregion

    #region Fields
    /// <summary>
    /// Maps each displayed color to its square; null until the first resize or paint builds it.
    /// </summary>
    private Dictionary<KnownColor, ColorSquare> _currentlyRenderedColorSquares = null;
    private List<Color> _supportedColors = null;
    /// <summary>
    /// Kept apart from the squares so the choice survives a resize, which replaces every
    /// ColorSquare object.
    /// </summary>
    private KnownColor _currentlySelectedColorIndex = KnownColor.Transparent;
    private Font _selectionTextFont = new Font("Tahoma", 11f);
    private IContainer components = null;
    #endregion

    #region Events
    /// <summary>
    /// Raised on any double-click in the control, whether or not the pointer is over a square.
    /// </summary>
    public event EventHandler SelectAndClose;
    #endregion

    #region Constructors
    public ColorPickerControl()
    {
      InitializeComponent();
    }
    #endregion

    #region Properties

    /// <summary>
    /// Returns Color.Empty when nothing is selected or the squares have not been laid out yet. The
    /// setter accepts only known colors; any other value, including Color.Empty, clears the
    /// selection.
    /// </summary>
    public Color CurrentlySelectedColor
    {
        get
        {
            if (CurrentlyRenderedColorSquares != null)
            {                
                if (CurrentlySelectedColorIndex >= 0 && CurrentlyRenderedColorSquares.ContainsKey(CurrentlySelectedColorIndex))
                {
                    return CurrentlyRenderedColorSquares[CurrentlySelectedColorIndex].Color;
                }
            }

            return Color.Empty;
        }
        set
        {
            if (value.IsKnownColor)
            {
                CurrentlySelectedColorIndex = value.ToKnownColor();
            }
            else
            {
                CurrentlySelectedColorIndex = Color.Transparent.ToKnownColor();
            }
        }
    }

    protected override void OnDoubleClick(EventArgs e)
    {
        base.OnDoubleClick(e);

        if (SelectAndClose != null)
        {
            SelectAndClose(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Setting this also rewrites IsSelected on every existing square, so one square or none is
    /// marked; before layout it only stores the value.
    /// </summary>
    private KnownColor CurrentlySelectedColorIndex
    {
        get { return _currentlySelectedColorIndex; }
        set
        {
            _currentlySelectedColorIndex = value;

            if (CurrentlyRenderedColorSquares != null)
            {
                foreach (KnownColor colorIndex in CurrentlyRenderedColorSquares.Keys)
                {
                    if (colorIndex == _currentlySelectedColorIndex)
                    {
                        CurrentlyRenderedColorSquares[colorIndex].IsSelected = true;
                    }
                    else
                    {
                        CurrentlyRenderedColorSquares[colorIndex].IsSelected = false;
                    }
                }
            }
        }
    }

    public Font SelectionTextFont
    {
      get 
      {
        return _selectionTextFont;
      }
      set 
      {
        _selectionTextFont = value;
      }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Each resize builds fresh ColorSquare objects sized to the new client area, so hover flags
    /// are dropped and only the selection is restored from the stored KnownColor.
    /// </summary>
    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);

        // new set of items to render, recalculate the draw rects and nuke the hover/selection status of the color squares
        CurrentlyRenderedColorSquares = CalculateColorDrawRectangles(this.ClientRectangle, SupportedColors);

        // because we just recalculated all the squares, we have lost the selection state; reset that here
        if (CurrentlySelectedColorIndex != KnownColor.Transparent)
        {
            if (CurrentlyRenderedColorSquares.ContainsKey(CurrentlySelectedColorIndex))
            {
                CurrentlyRenderedColorSquares[CurrentlySelectedColorIndex].IsSelected = true;
            }
        }

        this.Invalidate();
    }

    /// <summary>
    /// Rechecks every square on each pointer move and repaints every time, even when the hovered
    /// square has not changed.
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);

        if (CurrentlyRenderedColorSquares != null)
        {
            foreach (ColorSquare colorSquare in CurrentlyRenderedColorSquares.Values)
            {
                if (colorSquare.HitTest(new Point(e.X, e.Y)) == true)
                {
                    colorSquare.IsMouseHovered = true;
                }
                else
                {
                    colorSquare.IsMouseHovered = false;
                }
            }

            this.Invalidate();
        }
    }

    /// <summary>
    /// Selects on release of any mouse button, since e.Button is not checked.
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
        SelectColorAtPoint(new Point(e.X, e.Y));
    }

    #endregion

    #region Drawing

    #region Helper Methods

    /// <summary>
    /// Returns the KnownColor of the square under the point, or Transparent when the point is
    /// between squares, in the footer or outside the grid.
    /// </summary>
    private KnownColor GetColorAtPoint(Point mousePoint)
    {
      if (CurrentlyRenderedColorSquares != null)
      {
        foreach (KnownColor knownColor in CurrentlyRenderedColorSquares.Keys)
        {
          ColorSquare colorSquare = this.CurrentlyRenderedColorSquares[knownColor];

          if (colorSquare.HitTest(mousePoint))
          {
            return knownColor;
          }
        }
      }

      return KnownColor.Transparent;
    }
    /// <summary>
    /// A point that hits no square leaves the previous selection in place instead of clearing it.
    /// </summary>
    public void SelectColorAtPoint(Point mousePoint)
    {
        bool dirtyColor = false;

        //Loop through all the hand created colored boxes in the current list
        //  Check if the click is on that color and select it if it is...
        if (CurrentlyRenderedColorSquares != null)
        {
            foreach (KnownColor knownColor in CurrentlyRenderedColorSquares.Keys)
            {
                ColorSquare colorSquare = this.CurrentlyRenderedColorSquares[knownColor];

                // Setting CurrentlySelectedColorIndex also clears IsSelected on the other squares,
                // so the else branch only repeats that for later keys.
                if (colorSquare.HitTest(mousePoint) == true)
                {
                    colorSquare.IsSelected = true;
                    CurrentlySelectedColorIndex = knownColor;
                    dirtyColor = true;
                }
                else
                {
                    colorSquare.IsSelected = false;
                }
            }

            this.Invalidate();
        }

        //Keep the last color box selected if nothing was selected this time around
        if (dirtyColor == false)
        {
            // A miss sets every flag to false in the loop above; this puts the flag back on the
            // stored selection, which the miss left unchanged.
            if (CurrentlySelectedColorIndex >= 0 && CurrentlyRenderedColorSquares.ContainsKey(CurrentlySelectedColorIndex))
            {
                CurrentlyRenderedColorSquares[CurrentlySelectedColorIndex].IsSelected = true;
            }
        }
    }

    #region Color list

    /// <summary>
    /// Built from GetKnownColors on first read and then cached; assigning a new list does not
    /// rebuild existing squares until the next resize.
    /// </summary>
    private List<Color> SupportedColors
    {
        get
        {
            if (_supportedColors == null)
            {
                _supportedColors = GetKnownColors();
            }

            return _supportedColors;
        }
        set
        {
            _supportedColors = value;
        }
    }

    /// <summary>
    /// Manual list of known colors
    /// </summary>
    private List<Color> GetKnownColors()
    {
      // The order here becomes the grid order, read left to right and top to bottom, so each group
      // of 14 entries fills one row.
      List<Color> knownColors = new List<Color>();

      knownColors.Add(Color.Black);
      knownColors.Add(Color.White);
      knownColors.Add(Color.MidnightBlue);
      knownColors.Add(Color.MediumBlue);
      knownColors.Add(Color.Teal);
      knownColors.Add(Color.Green);
      knownColors.Add(Color.YellowGreen);
      knownColors.Add(Color.Yellow);
      knownColors.Add(Color.Tomato);
      knownColors.Add(Color.Maroon);
      knownColors.Add(Color.DarkRed);
      knownColors.Add(Color.Indigo);
      knownColors.Add(Color.MediumVioletRed);
      knownColors.Add(Color.Red);
      knownColors.Add(Color.DarkSlateGray);
      knownColors.Add(Color.GhostWhite);
      knownColors.Add(Color.DarkBlue);
      knownColors.Add(Color.Blue);
      knownColors.Add(Color.DarkCyan);
      knownColors.Add(Color.DarkGreen);
      knownColors.Add(Color.LimeGreen);
      knownColors.Add(Color.Gold);
      knownColors.Add(Color.Coral);
      knownColors.Add(Color.SaddleBrown);
      knownColors.Add(Color.Brown);
      knownColors.Add(Color.Purple);
      knownColors.Add(Color.DeepPink);
      knownColors.Add(Color.Crimson);
      knownColors.Add(Color.DimGray);
      knownColors.Add(Color.Snow);
      knownColors.Add(Color.Navy);
      knownColors.Add(Color.RoyalBlue);
      knownColors.Add(Color.LightSeaGreen);
      knownColors.Add(Color.DarkOliveGreen);
      knownColors.Add(Color.Lime);
      knownColors.Add(Color.Khaki);
      knownColors.Add(Color.Salmon);
      knownColors.Add(Color.Sienna);
      knownColors.Add(Color.Firebrick);
      knownColors.Add(Color.DarkMagenta);
      knownColors.Add(Color.HotPink);
      knownColors.Add(Color.OrangeRed);
      knownColors.Add(Color.Gray);
      knownColors.Add(Color.SeaShell);
      knownColors.Add(Color.DarkSlateBlue);
      knownColors.Add(Color.CornflowerBlue);
      knownColors.Add(Color.MediumAquamarine);
      knownColors.Add(Color.Olive);
      knownColors.Add(Color.Chartreuse);
      knownColors.Add(Color.Bisque);
      knownColors.Add(Color.DarkOrange);
      knownColors.Add(Color.Chocolate);
      knownColors.Add(Color.DarkGoldenrod);
      knownColors.Add(Color.DarkViolet);
      knownColors.Add(Color.Magenta);
      knownColors.Add(Color.IndianRed);
      knownColors.Add(Color.SlateGray);
      knownColors.Add(Color.FloralWhite);
      knownColors.Add(Color.SteelBlue);
      knownColors.Add(Color.DodgerBlue);
      knownColors.Add(Color.MediumTurquoise);
      knownColors.Add(Color.OliveDrab);
      knownColors.Add(Color.GreenYellow);
      knownColors.Add(Color.PaleGoldenrod);
      knownColors.Add(Color.Orange);
      knownColors.Add(Color.Goldenrod);
      knownColors.Add(Color.Peru);
      knownColors.Add(Color.BlueViolet);
      knownColors.Add(Color.Fuchsia);
      knownColors.Add(Color.PaleVioletRed);
      knownColors.Add(Color.LightSlateGray);
      knownColors.Add(Color.Honeydew);
      knownColors.Add(Color.CadetBlue);
      knownColors.Add(Color.DeepSkyBlue);
      knownColors.Add(Color.DarkTurquoise);
      knownColors.Add(Color.ForestGreen);
      knownColors.Add(Color.LawnGreen);
      knownColors.Add(Color.LemonChiffon);
      knownColors.Add(Color.SandyBrown);
      knownColors.Add(Color.DarkKhaki);
      knownColors.Add(Color.RosyBrown);
      knownColors.Add(Color.DarkOrchid);
      knownColors.Add(Color.MediumOrchid);
      knownColors.Add(Color.LightCoral);
      knownColors.Add(Color.DarkGray);
      knownColors.Add(Color.Ivory);
      knownColors.Add(Color.LightSkyBlue);
      knownColors.Add(Color.SkyBlue);
      knownColors.Add(Color.Turquoise);
      knownColors.Add(Color.SeaGreen);
      knownColors.Add(Color.MediumSpringGreen);
      knownColors.Add(Color.LightGoldenrodYellow);
      knownColors.Add(Color.LightSalmon);
      knownColors.Add(Color.Tan);
      knownColors.Add(Color.BurlyWood);
      knownColors.Add(Color.SlateBlue);
      knownColors.Add(Color.Orchid);
      knownColors.Add(Color.DarkSalmon);
      knownColors.Add(Color.Silver);
      knownColors.Add(Color.WhiteSmoke);
      knownColors.Add(Color.LightBlue);
      knownColors.Add(Color.LightSteelBlue);
      knownColors.Add(Color.Aquamarine);
      knownColors.Add(Color.MediumSeaGreen);
      knownColors.Add(Color.SpringGreen);
      knownColors.Add(Color.Beige);
      knownColors.Add(Color.Wheat);
      knownColors.Add(Color.NavajoWhite);
      knownColors.Add(Color.PeachPuff);
      knownColors.Add(Color.MediumPurple);
      knownColors.Add(Color.Violet);
      knownColors.Add(Color.LightPink);
      knownColors.Add(Color.LightGray);
      knownColors.Add(Color.Azure);
      knownColors.Add(Color.PowderBlue);
      knownColors.Add(Color.Lavender);
      knownColors.Add(Color.Aqua);
      knownColors.Add(Color.DarkSeaGreen);
      knownColors.Add(Color.LightGreen);
      knownColors.Add(Color.LightYellow);
      knownColors.Add(Color.Moccasin);
      knownColors.Add(Color.PapayaWhip);
      knownColors.Add(Color.MistyRose);
      knownColors.Add(Color.MediumSlateBlue);
      knownColors.Add(Color.Plum);
      knownColors.Add(Color.Pink);
      knownColors.Add(Color.Gainsboro);
      knownColors.Add(Color.MintCream);
      knownColors.Add(Color.LightCyan);
      knownColors.Add(Color.AliceBlue);
      knownColors.Add(Color.Cyan);
      knownColors.Add(Color.PaleTurquoise);
      knownColors.Add(Color.PaleGreen);
      knownColors.Add(Color.Cornsilk);
      knownColors.Add(Color.Linen);
      knownColors.Add(Color.AntiqueWhite);
      knownColors.Add(Color.BlanchedAlmond);
      knownColors.Add(Color.LavenderBlush);
      knownColors.Add(Color.Thistle);
      knownColors.Add(Color.OldLace);

      return knownColors;
    }

    #endregion

    #region Drawing
    private Dictionary<KnownColor, ColorSquare> CurrentlyRenderedColorSquares
    {
        get { return _currentlyRenderedColorSquares; }
        set
        {
            _currentlyRenderedColorSquares = value;
        }
    }

    /// <summary>
    /// Left empty because Draw fills the whole client area with BackColor in its bitmap, so a base
    /// erase would paint the background twice per frame.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
      // dont paint the background
    }

    /// <summary>
    /// Repaints the full client rectangle, ignoring the clip rectangle in e.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      Draw(e.Graphics, this.ClientRectangle);
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // Reading SupportedColors here builds and caches the color list when the control loads.
        List<Color> colors = this.SupportedColors;
    }

    #region Color list

    /// <summary>
    /// Builds a list from every KnownColor value, dropping system colors such as Control or
    /// WindowText and dropping Transparent.
    /// </summary>
    private List<Color> GetColors()
    {
      Array values = Enum.GetValues(typeof(KnownColor));
      List<Color> colorList = new List<Color>();
      foreach (KnownColor knownColor in values)
      {
        Color color = Color.FromKnownColor(knownColor);
        if ((color.IsSystemColor == false) && (color != Color.Transparent))
        {
          colorList.Add(Color.FromKnownColor(knownColor));
        }
      }

      return colorList;
    }
    #endregion

    /// <summary>
    /// Square width is the width left after 15 margins divided by 14. Square height is the height
    /// left after the footer and rows + 1 margins, divided by the row count. Both are clamped up to
    /// 16. For the dialog's 356 by 287 control: width (356 - 60) / 14 = 21 and height (287 - 40 -
    /// 44) / 10 = 20.
    /// </summary>
    private Dictionary<KnownColor, ColorSquare> CalculateColorDrawRectangles(Rectangle drawRect, List<Color> orderedColorList)
    {
      int padding = (COLOR_SQUARE_MARGIN_WIDTH * (COLOR_SQUARES_PER_ROW + 1));
      int squareWidth = (drawRect.Width - padding) / COLOR_SQUARES_PER_ROW;
      squareWidth = Math.Max(COLOR_SQUARE_MINIMUM_WIDTH, squareWidth);

      // Counts full rows by integer division, so the list must hold at least 14 colors or the
      // height division below throws DivideByZeroException; 140 colors give 10 rows.
      int rows = orderedColorList.Count / COLOR_SQUARES_PER_ROW;
      int totalMarginHeight = (COLOR_SQUARE_MARGIN_HEIGHT) * (rows + 1);
      int squareHeight = (drawRect.Height - COLOR_SQUARE_FOOTER_HEIGHT - totalMarginHeight) / rows;
      squareHeight = Math.Max(COLOR_SQUARE_MINIMUM_HEIGHT, squareHeight);

      int i = 0;
      int y = COLOR_SQUARE_MARGIN_HEIGHT;
      int x = COLOR_SQUARE_MARGIN_WIDTH;

      Dictionary<KnownColor, ColorSquare> drawRectangles = new Dictionary<KnownColor, ColorSquare>();

      foreach (Color color in orderedColorList)
      {
        // Wraps after every 14th square; the i > 0 guard keeps the first square on row one. At i =
        // 14 the next row starts at y = 4 + 4 + squareHeight.
        if (i > 0 && (i % COLOR_SQUARES_PER_ROW) == 0)
        {
          x = COLOR_SQUARE_MARGIN_WIDTH;
          y = y + COLOR_SQUARE_MARGIN_HEIGHT + squareHeight;
        }

        ColorSquare colorSquare = new ColorSquare();
        colorSquare.Color = color;
        colorSquare.DrawRect = new Rectangle(new Point(x, y), new Size(squareWidth, squareHeight));
        // Keyed by KnownColor, so a color listed twice keeps only its last square, though both
        // entries took a grid cell.
        drawRectangles[color.ToKnownColor()] = colorSquare;

        x = x + COLOR_SQUARE_MARGIN_WIDTH + squareWidth;
        i++;
      }

      return drawRectangles;
    }

    /// <summary>
    /// Builds the frame in a bitmap the size of drawRect and copies it to g at (0, 0), which
    /// matches drawRect because ClientRectangle starts at the origin.
    /// </summary>
    private void Draw(Graphics g, Rectangle drawRect)
    {
      using (Bitmap bitmap = new Bitmap(drawRect.Width, drawRect.Height))
      {
        using (Graphics bitmapGraphics = Graphics.FromImage(bitmap))
        {
          bitmapGraphics.SmoothingMode = SmoothingMode.AntiAlias;

          // clear the bitmap
          using (SolidBrush backgroundBrush = new SolidBrush(this.BackColor))
          {
            bitmapGraphics.FillRectangle(backgroundBrush, drawRect);
          }

          // Must run before the selection lookup below: it builds CurrentlyRenderedColorSquares if
          // no resize has done so yet, and the lookup reads that dictionary without a null check.
          DrawColorSquares(bitmapGraphics, drawRect);

          // update and draw selection text
          string selectionText = string.Empty;
          Nullable<Color> selectionColor = null;
          if (CurrentlySelectedColorIndex >= 0 && CurrentlyRenderedColorSquares.ContainsKey(CurrentlySelectedColorIndex))
          {
              Color color = CurrentlyRenderedColorSquares[CurrentlySelectedColorIndex].Color;
              selectionText = DrawingHelpers.GetKnownColorPrettyPrint(color);
              selectionColor = color;
          }
          else
          {
            selectionText = "None Selected";
          }

          // calculate text rect
          SizeF textSize = bitmapGraphics.MeasureString(selectionText, SelectionTextFont);
          // Centers the text across drawRect and vertically within the footer band; with height
          // 204 and text 18 pixels tall, top = 204 - 40 + (40 - 18) / 2 = 175.
          RectangleF stringRect = new RectangleF(drawRect.X + ((drawRect.Width - textSize.Width) / 2f), drawRect.Bottom - COLOR_SQUARE_FOOTER_HEIGHT + ((COLOR_SQUARE_FOOTER_HEIGHT - textSize.Height) / 2f), textSize.Width, textSize.Height);

          if (selectionColor != null)
          {
            // draw a selection rect behind the text
            RectangleF selectionRect = stringRect;
            // Extends the swatch 3 pixels past the text on every side, making it 6 pixels wider
            // and taller than the text.
            selectionRect.Inflate(new SizeF(3f, 3f));
            using (SolidBrush selectionBackgroundBrush = new SolidBrush((Color)selectionColor))
            {
              RoundedRectangle.FillRoundedRectangleF(bitmapGraphics, selectionBackgroundBrush, selectionRect, 2f);
            }
            using (SolidBrush selectionOutlineBrush = new SolidBrush(this.ForeColor))
            {
              using (Pen selectionOutlinePen = new Pen(selectionOutlineBrush, 1f))
              {
                RoundedRectangle.DrawRoundedRectangleF(bitmapGraphics, selectionOutlinePen, selectionRect, 2f);
              }
            }
          }

          // draw the text
          Color tmpTextColor = this.ForeColor;
          // White text when DrawingHelpers says the swatch color needs light text; otherwise
          // ForeColor, the same color as the outline.
          if (selectionColor != null && DrawingHelpers.UseLightColorText((Color)selectionColor) == true)
          {
            tmpTextColor = Color.White;
          }

          using (SolidBrush textBrush = new SolidBrush(tmpTextColor))
          {
            bitmapGraphics.DrawString(selectionText, SelectionTextFont, textBrush, stringRect);
          }
        }

        // draw the entire image to the target graphics object
        g.DrawImage(bitmap, new Point(0, 0));
      }
    }

    /// <summary>
    /// Inserts a space before every uppercase letter except the first, so MediumVioletRed becomes
    /// Medium Violet Red.
    /// </summary>
    private string GetKnownColorPrettyPrint(Color color)
    {
      char[] colorNameChars = color.Name.ToCharArray();
      StringBuilder prettyName = new StringBuilder();

      foreach (char c in colorNameChars)
      {
        if (Char.IsUpper(c) && prettyName.Length > 0)
        {
          prettyName.Append(" ");
        }

        prettyName.Append(c);
      }

      return prettyName.ToString();
    }

    /// <summary>
    /// Lays out the squares on first paint if OnSizeChanged has not built them, then has each
    /// ColorSquare draw itself with its own hover and selection state.
    /// </summary>
    private void DrawColorSquares(Graphics g, Rectangle drawRect)
    {
      if (CurrentlyRenderedColorSquares == null)
      {
        // create the current color list
        CurrentlyRenderedColorSquares = CalculateColorDrawRectangles(drawRect, SupportedColors);
      }

      // draw each of the (already calculated) draw rectangles
      foreach (ColorSquare colorSquare in CurrentlyRenderedColorSquares.Values)
      {
        colorSquare.Draw(g);
      }
    }

    #endregion

    #endregion

    #endregion

    #region Component Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The default 296 by 204 size gives 16-pixel squares: width (296 - 60) / 14 = 16, and height
    /// (204 - 40 - 44) / 10 = 12, clamped up to 16.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // ColorPickerControl
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Name = "ColorPickerControl";
      this.Padding = new System.Windows.Forms.Padding(8);
      this.Size = new System.Drawing.Size(296, 204);
      this.ResumeLayout(false);
    }

    #endregion
  }
}
