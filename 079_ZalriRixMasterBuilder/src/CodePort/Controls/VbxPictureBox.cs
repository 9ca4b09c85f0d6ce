using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ZalriRix.MasterBuilder.UIManagement.Drawing;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	/// <summary>
	/// PictureBox version of the same drawing surface. Unlike the panel, it always paints its own
	/// background, and it has no ShiftImage and no rectangle helpers.
	/// </summary>
	public partial class VbxPictureBox : System.Windows.Forms.PictureBox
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
		private bool mRedraw = true;
		private StringFormat mTextWidthStringFormat = StringFormat.GenericTypographic;
		protected int mDrawMode;
		protected int mDrawStyle;
		protected System.Drawing.Image mMouseIcon;
		
		public VbxPictureBox()
		{
		}

		/// <summary>
		/// Gets the control's graphics you will use to draw them.
		/// </summary>
		/// <returns></returns>
		private VbxGraphics GetVbxGraphics()
		{
			if (mVbxGraphics == null)
			{
				// The buffer takes the control's size at first use. Print can grow it, and Cls
				// drops it.
				mVbxGraphics = new VbxGraphics(Size);
			}

			return mVbxGraphics;
		}

		#region Properties

		protected System.Drawing.Image mDragIcon = null;
		public System.Drawing.Image DragIcon
		{
			get { return mDragIcon; }
			set { mDragIcon = value; }
		}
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

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			base.OnPaintBackground(pevent);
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
				// Drawn after base.OnPaint, so the buffer lies over any assigned Image.
				mVbxGraphics.Draw(pe.Graphics);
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
		/// Clears the screen of all drawn elements
		/// </summary>
		public void Cls()
		{
			// Dropping the buffer rather than clearing it means the next draw creates a new one at
			// the control's current size.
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
            // Moves down by the printed height and returns to column 0.
            mCurrentY += GetVbxGraphics().Print(new Point(CurrentX, CurrentY), Font, BackColor, ForeColor, TextWidthStringFormat, printParameters);
			CurrentX = 0;
			InvalidateIfRedrawOn();
		}
		/// <summary>
		/// This overload takes only a fore colour. The background box is filled with the control's
		/// BackColor.
		/// </summary>
		public void Print(Color foreColor, params object[] printParameters)
		{
			CurrentY += GetVbxGraphics().Print(new Point(CurrentX, CurrentY), Font, BackColor, foreColor, TextWidthStringFormat, printParameters);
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
			// While Redraw is false, drawing calls update the buffer without scheduling a repaint.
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
				// Setting Redraw to true forces an immediate Refresh so held-back drawing appears
				// at once.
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
