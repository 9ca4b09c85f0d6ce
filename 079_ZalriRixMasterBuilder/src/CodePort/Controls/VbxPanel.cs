using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ZalriRix.MasterBuilder.UIManagement.Drawing;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	/// <summary>
	/// Panel that copies the legacy picture commands. Drawing goes into a lazily created
	/// VbxGraphics, and CurrentX and CurrentY track the drawing position the way the legacy
	/// commands expect.
	/// </summary>
	public partial class VbxPanel : System.Windows.Forms.Panel
	{
		private VbxGraphics mVbxGraphics;

		protected int mDrawWidth = 1;
		private String mDataField = String.Empty;
		protected int mCurrentX;
		protected int mCurrentY;
		protected int mScaleHeight;
		protected int mScaleWidth;
		protected int mScaleLeft;
		protected int mScaleTop;
		private bool mPaintBackground = true;
		private bool mRedraw = true;
		private StringFormat mTextWidthStringFormat = StringFormat.GenericTypographic;
		protected int mDrawMode;
		protected int mDrawStyle;
		protected System.Drawing.Image mMouseIcon;

		public VbxPanel()
		{
			// FillColor starts out as the ForeColor the control has when it is constructed.
			mFillColor = ForeColor;
		}

		/// <summary>
		/// Gets the control's graphics you will use to draw them.
		/// </summary>
		/// <returns></returns>
		private VbxGraphics GetVbxGraphics()
		{
			if (mVbxGraphics == null)
			{
				// The buffer takes the control's size at first use. Later size changes do not
				// resize it, but Print can enlarge it.
				mVbxGraphics = new VbxGraphics(Size);
			}

			return mVbxGraphics;
		}

		#region Properties

		#region MasterBuilder
		public void ShiftImage(int X, int Y)
		{
			// Creates the buffer if nothing has been drawn since construction or since Cls.
			GetVbxGraphics().ShiftImage(X, Y);
			InvalidateIfRedrawOn();
		}
		#endregion

		private int mFillStyle;
		public int FillStyle
		{
			get { return mFillStyle; }
			set { mFillStyle = value; }
		}
		private System.Drawing.Color mFillColor;
		public System.Drawing.Color FillColor
		{
			get { return mFillColor; }
			set { mFillColor = value; }
		}

		public bool PaintBackground
        {
            get { return mPaintBackground; }
            set { mPaintBackground = value; }
        }

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// When this is false, OnPaint composites BackColor under the buffer itself.
			if (PaintBackground)
			{
				base.OnPaintBackground(pevent);
			}
		}

		/// <summary>
		/// Called when the control renders its graphics
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);

			if (null != mVbxGraphics)
			{
       			if (!PaintBackground)
       			{
       				mVbxGraphics.Draw(pe.Graphics, this.BackColor);
       			}
       			else
       			{
       				mVbxGraphics.Draw(pe.Graphics);
       			}
       		}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
		}

		public new event KeyPressEventHandler KeyPress
		{
			add { base.KeyPress += value; }
			remove { base.KeyPress -= value; }
		}

		public new event KeyEventHandler KeyUp
		{
			add { base.KeyUp += value; }
			remove { base.KeyUp -= value; }
		}

		public String DataField
		{
			get { return mDataField; }
			set { mDataField = value; }
		}

		public System.Drawing.Image MouseIcon
		{
			get { return mMouseIcon; }
			set { mMouseIcon = value; }
		}

		#endregion

        private Graphics mHdcGraphics;
        private IntPtr mHdc;

		/// <summary>
		/// Returns a Windows GDI device context handle for the control.
		/// </summary>
        public int hdc
        {
            // The device context is taken once and kept until the window handle is destroyed.
            get
            {
                if (mHdcGraphics == null)
                {
                    mHdcGraphics = CreateGraphics();
                    mHdc = mHdcGraphics.GetHdc();
                }
                return mHdc.ToInt32();
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (mHdcGraphics != null)
            {
                mHdcGraphics.ReleaseHdc(mHdc);
                mHdcGraphics.Dispose();
                mHdcGraphics = null;
            }
            base.OnHandleDestroyed(e);
        }

		public int DrawMode
        {
            get { return mDrawMode; }
            set { mDrawMode = value; }
        }

		public int DrawStyle
        {
            get { return mDrawStyle; }
            set { mDrawStyle = value; }
        }
		public int CurrentX
        {
            get { return mCurrentX; }
            set { mCurrentX = value; }
        }

		public int CurrentY
        {
            get { return mCurrentY; }
            set { mCurrentY = value; }
        }

		public int DrawWidth
        {
            get { return mDrawWidth; }
            set { mDrawWidth = value; }
        }

		/// <summary>
		/// Sets the pixel at the given point to the given color
		/// </summary>
		/// <param name="point"></param>
		/// <param name="color"></param>
		public void PSet(Point point)
		{
			// PSet leaves CurrentX and CurrentY where they are, unlike Line.
			PSet(point, ForeColor);
		}
		public void PSet(Point point, System.Drawing.Color color)
		{
			GetVbxGraphics().PSet(point, color, DrawWidth);
			InvalidateIfRedrawOn();
		}

		/// <summary>
		/// Draws a line inside the control aligned to the absolute point values provided. 
		/// </summary>
		/// <param name="startPoint"></param>
		/// <param name="endPoint"></param>
		public void Line(Point startPoint, Point endPoint)
		{
			Line(startPoint, endPoint, ForeColor);
		}
		public void Line(Point startPoint, Point endPoint, System.Drawing.Color color)
		{
			using (System.Drawing.Pen pen = CreatePen(color))
			{
				GetVbxGraphics().Line(startPoint, endPoint, pen);
			}
			InvalidateIfRedrawOn();

			//Need to keep track of the CurrentX/Y from
			//the point that we drew the line to
			this.CurrentX = endPoint.X;
			this.CurrentY = endPoint.Y;
		}
		public void Line(Point startPoint, Point endPoint, VbxRectangleFlag rectangleFlag)
		{
			Line(startPoint, endPoint, ForeColor, rectangleFlag);
		}
		public void Line(Point startPoint, Point endPoint, System.Drawing.Color color, VbxRectangleFlag rectangleFlag)
		{
			using (System.Drawing.Pen pen = CreatePen(color))
			{
				GetVbxGraphics().Line(startPoint, endPoint, pen, rectangleFlag);
			}
			InvalidateIfRedrawOn();

			//Need to keep track of the CurrentX/Y from
			//the point that we drew the line to
			this.CurrentX = endPoint.X;
			this.CurrentY = endPoint.Y;
		}

		/// <summary>
		/// Draws an unfilled rectangle inside the control aligned to the absolute point values provided
		/// at the given radius
		/// </summary>
		/// <param name="startPoint"></param>
		/// <param name="endPoint"></param>
		/// <param name="color"></param>
		/// <param name="radius"></param>
		public void Rectangle(Point startPoint, Point endPoint, System.Drawing.Color color, int radius)
		{
			// The rectangle methods neither invalidate nor move CurrentX and CurrentY, so the
			// result shows only after some later repaint.
			using (System.Drawing.Pen pen = CreatePen(color))
			{
				GetVbxGraphics().Rectangle(startPoint, endPoint, pen, radius);
			}
		}
		public void Rectangle(Point startPoint, Point endPoint, System.Drawing.Color color, int radius, RoundedRectangleCorners corners)
		{
			using (System.Drawing.Pen pen = CreatePen(color))
			{
				GetVbxGraphics().Rectangle(startPoint, endPoint, pen, radius, corners);
			}
		}

		/// <summary>
		/// Draws a filled rectangle inside the control aligned to the absolute point values provided
		/// using the given colors for border and fill
		/// </summary>
		/// <param name="startPoint"></param>
		/// <param name="endPoint"></param>
		/// <param name="borderColor"></param>
		/// <param name="fillColor"></param>
		/// <param name="radius"></param>
		public void RectangleWithFill(Point startPoint, Point endPoint, System.Drawing.Color borderColor, System.Drawing.Color fillColor, int radius)
		{
			using (System.Drawing.Pen pen = CreatePen(borderColor))
			{
				using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(fillColor))
				{
					GetVbxGraphics().RectangleWithFill(startPoint, endPoint, pen, brush, radius);
				}
			}
		}
		public void RectangleWithFill(Point startPoint, Point endPoint, System.Drawing.Color borderColor, System.Drawing.Color fillColor, int radius, RoundedRectangleCorners corners)
		{
			using (System.Drawing.Pen pen = CreatePen(borderColor))
			{
				using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(fillColor))
				{
					GetVbxGraphics().RectangleWithFill(startPoint, endPoint, pen, brush, radius, corners);
				}
			}
		}

		/// <summary>
		/// Clears the screen of all drawn elements
		/// </summary>
		public void Cls()
		{
			// Dropping the buffer rather than clearing it means the next draw creates a new one at
			// the control's current size, which picks up any resize since the last draw.
			mVbxGraphics = null;
			InvalidateIfRedrawOn();

			//If clearing the screen, then move back to (0,0)
			CurrentX = 0;
			CurrentY = 0;
		}

		/// <summary>
		/// Takes the supplied string and prints it as a graphic to the screen
		/// </summary>
		/// <param name="printParameters"></param>
		public void Print()
		{
			// A single empty string still prints, so the call advances CurrentY by one line
			// height.
			Print(new object[] { "" });
		}
		public void Print(params object[] printParameters)
		{
            // Moves down by the printed height and returns to column 0, like a line break after
            // legacy Print.
            mCurrentY += GetVbxGraphics().Print(new Point(CurrentX, CurrentY), Font, BackColor, ForeColor, TextWidthStringFormat, printParameters);
			CurrentX = 0;
			InvalidateIfRedrawOn();
		}
		public void Print(Color backColor, Color foreColor, params object[] printParameters)
		{
			CurrentY += GetVbxGraphics().Print(new Point(CurrentX, CurrentY), Font, backColor, foreColor, TextWidthStringFormat, printParameters);
			CurrentX = 0;
			InvalidateIfRedrawOn();
		}

		public int TextHeight(string textToMeasure)
		{
			return VbxGraphics.TextHeight(CreateGraphics(), Font, textToMeasure);
		}

		public int TextWidth(string textToMeasure)
		{
			return VbxGraphics.TextWidth(CreateGraphics(), Font, textToMeasure, TextWidthStringFormat);
		}

		protected System.Drawing.Drawing2D.DashStyle GetDashStyle()
		{
			// Maps DrawStyle values 0 to 4 to dash styles. Any other value draws solid.
			switch (mDrawStyle)
			{
				case 0: return System.Drawing.Drawing2D.DashStyle.Solid;
				case 1: return System.Drawing.Drawing2D.DashStyle.Dash;
				case 2: return System.Drawing.Drawing2D.DashStyle.Dot;
				case 3: return System.Drawing.Drawing2D.DashStyle.DashDot;
				case 4: return System.Drawing.Drawing2D.DashStyle.DashDotDot;
				default: return System.Drawing.Drawing2D.DashStyle.Solid;
			}
		}
		/// <summary>
		/// Creates a Pen that has Width and DrawStyle set
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		private System.Drawing.Pen CreatePen(System.Drawing.Color color)
		{
			System.Drawing.Pen pen = new System.Drawing.Pen(color);
			// DrawWidth becomes the pen width, so lines and boxes drawn with it thicken with
			// DrawWidth.
			pen.Width = Convert.ToSingle(DrawWidth);
			pen.DashStyle = GetDashStyle();
			return pen;
		}

		public void PaintPicture(System.Drawing.Image image, int X, int Y)
		{
			GetVbxGraphics().PaintPicture(image, X, Y);
			InvalidateIfRedrawOn();
		}

		private void InvalidateIfRedrawOn()
		{
			// Setting Redraw to false holds back repaints during a batch of drawing, and setting
			// it back to true forces one immediate Refresh.
			if (Redraw)
			{
				Invalidate();
			}
		}

		[Browsable(false)]
		public bool Redraw
		{
			get { return mRedraw; }
			set
			{
				mRedraw = value;
				if (mRedraw)
				{
					Refresh();
				}
			}
		}

		[Browsable(false)]
		public System.Drawing.StringFormat TextWidthStringFormat
		{
			get { return mTextWidthStringFormat; }
			set { mTextWidthStringFormat = value; }
		}
	}
}
