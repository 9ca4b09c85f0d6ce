/*
 * Keeps one off-screen bitmap that emulates VB-style drawing calls (PSet, Line, rectangles, Cls,
 * Print, PaintPicture). Each drawing call opens a Graphics on that bitmap and draws into it, so
 * drawing is kept between paints. The Draw overloads then copy the bitmap onto a caller's Graphics
 * at the origin or at a given point. Resize and ShiftImage replace the bitmap with a new one, and
 * Print may grow the buffer before it draws. The static text helpers measure strings with GDI+ and
 * round the result to whole pixels.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using ZalriRix.MasterBuilder.UIManagement.Drawing;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	class VbxGraphics
	{
		/// <summary>
		/// Every drawing call draws into this bitmap. Resize and ShiftImage swap in a new bitmap,
		/// so an image fetched earlier through RenderedImage can go stale.
		/// </summary>
		private Bitmap mDrawBitmap;

		public VbxGraphics(Size size)
		{
			mDrawBitmap = new Bitmap(size.Width, size.Height); 
		}
		/// <summary>
		/// Copies the old content onto a new bitmap at the origin. Shrinking crops the right and
		/// bottom edges, and growing leaves the new area transparent.
		/// </summary>
		public void Resize(Size size)
		{
			//If the bitmap is already the correct size, stop. No resizing needed
			if(mDrawBitmap.Size.Width == size.Width && mDrawBitmap.Size.Height == size.Height)
			{
				return;
			}
			//The control would not be viewable if its height or width are <=0, so it would not matter what is drawn on it. Stop.
			if(size.Height <= 0 || size.Width <= 0)
			{
				return;
			}

			//Create a new bitmap with the correct size
			Bitmap resizedBitmap = new Bitmap(size.Width, size.Height); 
			Graphics newGraphics = Graphics.FromImage(resizedBitmap);

			//Draw the old bitmap onto the new one
			newGraphics.DrawImage(mDrawBitmap, new Point(0,0)); 

			//cleanup
			mDrawBitmap = null;
			GC.Collect();

			//replace
			mDrawBitmap = resizedBitmap;		
		}
		public Bitmap RenderedImage { get { return mDrawBitmap; } }
		/// <summary>
		/// Fills a same-sized copy with backColor, draws the buffer over it, and then draws the
		/// copy. Transparent parts of the buffer therefore show backColor instead of whatever was
		/// under the target.
		/// </summary>
		public void Draw(Graphics graphics, System.Drawing.Color backColor)
		{
			//the copy holds the control's background color, along with a drawn version of the image buffer
			using (Bitmap copyImage = new Bitmap(mDrawBitmap.Size.Width, mDrawBitmap.Size.Height))
			{
				using (Graphics copyGraphics = Graphics.FromImage(copyImage))
				{
					using (SolidBrush backColorBrush = new SolidBrush(backColor))
					{
						copyGraphics.FillRectangle(backColorBrush, new Rectangle(new Point(0,0),mDrawBitmap.Size));
						Draw(copyGraphics, new Point(0,0));
						graphics.DrawImage(copyImage, new Point(0,0));
					}
				}
			}
		}
		public void Draw(Graphics graphics)
		{
			Draw(graphics, new Point(0,0));
		}
		public void Draw(Graphics graphics, Point point)
		{
			graphics.DrawImage(mDrawBitmap, point);
		}

		#region Utility Methods
		public static int TextHeight(Graphics g, Font font, string textToMeasure)
		{
			return TextHeight(g, font, textToMeasure, StringFormat.GenericDefault);
		}
		public static int TextHeight(Graphics g, Font font, string textToMeasure, StringFormat stringFormat)
		{
			// Adding 0.5 before Convert.ToInt32 rounds to the nearest pixel. For example, a
			// measured height of 14.3 becomes 14.8, which gives 15.
			return Convert.ToInt32((g.MeasureString(textToMeasure, font, new PointF(0, 0), stringFormat).Height + 0.5f));
		}
		public static int TextWidth(Graphics g, Font font, string textToMeasure, StringFormat stringFormat)
		{
			return Convert.ToInt32((g.MeasureString(textToMeasure, font, new PointF(0, 0), stringFormat).Width + 0.5f));
		}
		public static int TextWidth(Graphics g, Font font, string textToMeasure)
		{
			// Builds a new StringFormat from GenericDefault instead of passing the shared
			// instance.
			StringFormat format = new StringFormat(StringFormat.GenericDefault);
			return TextWidth(g, font, textToMeasure, format);
		}
		public Rectangle RectangleFromPoints(Point startPoint, Point endPoint)
		{
			// Normalizes two opposite corners in any order. For example, (10,40) and (30,5) give
			// left 10, top 5, width 20 and height 35.
			int left = Math.Min(startPoint.X, endPoint.X);
			int top = Math.Min(startPoint.Y, endPoint.Y);
			int width = Math.Abs(startPoint.X - endPoint.X);
			int height = Math.Abs(startPoint.Y - endPoint.Y);

			return new Rectangle(new Point(left, top), new Size(width, height));
		}
		#endregion

		// VBX calls
		public void PSet(Point point, Color color, int drawWidth)
		{
			using (Graphics graphics = Graphics.FromImage(mDrawBitmap))
			{
				// A width of 1 or less outlines a 1×1 ellipse with a default pen, which marks a
				// dot. Larger widths fill a drawWidth-sized ellipse whose top-left corner is the
				// point. For example, width 4 at (10,10) covers (10,10) to (14,14).
				if (drawWidth <= 1)
				{
					using (Pen pen = new Pen(color))
					{
						graphics.DrawEllipse(pen, new Rectangle(point, new Size(1, 1)));
					}
				}
				else
				{
					using (SolidBrush brush = new SolidBrush(color))
					{
						graphics.FillEllipse(brush, new Rectangle(point, new Size(drawWidth, drawWidth)));
					}
				}
			}
		}
		public void Line(Point startPoint, Point endPoint, System.Drawing.Pen pen)
		{
			using (Graphics graphics = Graphics.FromImage(mDrawBitmap))
			{
				graphics.DrawLine(pen, startPoint, endPoint);
			}
		}
		public void Line(Point startPoint, Point endPoint, System.Drawing.Pen pen, VbxRectangleFlag rectangleFlag)
		{
			using (Graphics graphics = Graphics.FromImage(mDrawBitmap))
			{
				Rectangle rectangle = RectangleFromPoints(startPoint, endPoint);
				// B outlines the rectangle and BF fills it with the pen's color as a solid brush.
				// Any other flag draws a plain line through the other overload.
				if(VbxRectangleFlag.B == rectangleFlag)
				{
					graphics.DrawRectangle(pen, rectangle);
				}
				else if(VbxRectangleFlag.BF == rectangleFlag)
				{
					using (SolidBrush brush = new SolidBrush(pen.Color))
					{
						graphics.FillRectangle(brush, rectangle);
					}
				}
				else
				{
					Line(startPoint, endPoint, pen);
				}
			}
		}
		public void Rectangle(Point startPoint, Point endPoint, System.Drawing.Pen pen, int radius)
		{
			// Rounds all four corners.
			Rectangle(startPoint, endPoint, pen, radius, RoundedRectangleCorners.TopLeft | RoundedRectangleCorners.TopRight
				| RoundedRectangleCorners.BottomLeft | RoundedRectangleCorners.BottomRight);
		}
		public void Rectangle(Point startPoint, Point endPoint, System.Drawing.Pen pen, int radius, RoundedRectangleCorners corners)
		{
				Graphics graphics = Graphics.FromImage(mDrawBitmap);
				System.Drawing.Rectangle rectangle = RectangleFromPoints(startPoint, endPoint);
				RoundedRectangle.DrawRoundedRectangle(graphics, pen, rectangle, radius, corners);
		}
		public void RectangleWithFill(Point startPoint, Point endPoint, System.Drawing.Pen pen, System.Drawing.Brush brush, int radius)
		{
			RectangleWithFill(startPoint, endPoint, pen, brush, radius, RoundedRectangleCorners.TopLeft | RoundedRectangleCorners.TopRight
				| RoundedRectangleCorners.BottomLeft | RoundedRectangleCorners.BottomRight);
		}
		public void RectangleWithFill(Point startPoint, Point endPoint, System.Drawing.Pen pen, System.Drawing.Brush brush,
			int radius, RoundedRectangleCorners corners)
		{
			Graphics graphics = Graphics.FromImage(mDrawBitmap);
			System.Drawing.Rectangle rectangle = RectangleFromPoints(startPoint, endPoint);
			// Fills before drawing the border so the border stays on top of the fill.
			RoundedRectangle.FillRoundedRectangle(graphics, brush, rectangle, radius, corners);

			// Draw the border after filling the rectangle
			RoundedRectangle.DrawRoundedRectangle(graphics, pen, rectangle, radius, corners);
		}
		public void Cls(Color color)
		{
			using (Graphics graphics = Graphics.FromImage(mDrawBitmap))
			{                
				// Clears the whole buffer to the color and keeps its size.
				graphics.Clear(color);
			}
		}
		public int Print(Point point, Font font, Color backColor, Color foreColor, params object[] printParameters)
		{
			StringFormat textWidthStringFormat = StringFormat.GenericTypographic;
			return Print(point, font, backColor, foreColor, textWidthStringFormat, printParameters);
		}
		public int Print(Point point, Font font, Color backColor, Color foreColor, StringFormat textWidthStringFormat, params object[] printParameters)
		{
			string stringToPrint = string.Empty;
			// Joins the non-null parameters with tabs and skips nulls entirely. For example, ("a",
			// null, 3) prints "a\t3".
			foreach (object printParameter in printParameters)
			{
				if (printParameter != null)
				{
					if (stringToPrint.Length > 0)
						stringToPrint += "\t";
					stringToPrint += printParameter.ToString();
				}
			}

			// Width uses the supplied format plus one pixel, but height always uses
			// GenericDefault.
			int textWidth = TextWidth(Graphics.FromImage(mDrawBitmap), font, stringToPrint, textWidthStringFormat) + 1;
			int textHeight = TextHeight(Graphics.FromImage(mDrawBitmap), font, stringToPrint);
			Size newSize = mDrawBitmap.Size;
			if (mDrawBitmap.Width < textWidth)
				newSize.Width = textWidth;
			if (mDrawBitmap.Height < textHeight)
				newSize.Height = textHeight;
			// newSize is never smaller than the buffer, so this call only grows it or returns
			// early when nothing changed.
			Resize(newSize);

			Graphics graphics = Graphics.FromImage(mDrawBitmap);
			graphics.TextRenderingHint = TextRenderingHint.SystemDefault;

			using (SolidBrush backgroundBrush = new SolidBrush(backColor))
			{
				// Paints the text's background box first, so the text replaces whatever was drawn
				// there before.
				graphics.FillRectangle(backgroundBrush, point.X, point.Y, textWidth, textHeight);
			}

			using (SolidBrush foreGroundBrush = new SolidBrush(foreColor))
			{
				graphics.DrawString(stringToPrint, font, foreGroundBrush, new PointF(point.X, point.Y), textWidthStringFormat);
			}

			// Callers add this height to their current Y to move to the next line.
			return TextHeight(graphics, font, stringToPrint);
		}

		public void PaintPicture(System.Drawing.Image image, int X, int Y)
		{
			using (Graphics graphics = Graphics.FromImage(mDrawBitmap))
			{
				graphics.DrawImage(image, new Point(X, Y));
			}
		}
		public void ShiftImage(int X, int Y)
		{            
			// Draws the old image offset by (X,Y) onto a blank bitmap of the same size. For
			// example, X=5 moves the content 5 pixels right, drops its rightmost 5 columns and
			// leaves the leftmost 5 transparent.
			Bitmap shiftedImage = new Bitmap(mDrawBitmap.Width, mDrawBitmap.Height);
			using (Graphics shiftedImageGraphics = Graphics.FromImage(shiftedImage))
			{
				shiftedImageGraphics.DrawImageUnscaled(mDrawBitmap, X, Y);
				// The old bitmap is disposed only after it has been copied. Images fetched earlier
				// through RenderedImage are disposed with it.
				mDrawBitmap.Dispose();
				mDrawBitmap = shiftedImage;
			}
		}
	}
}
