/*
 * A horizontal indeterminate progress bar in which a coloured square with fading trailing squares
 * sweeps right and then back left across a white box with a black border. Play starts a
 * thread-pool timer whose Tick callback uses BeginInvoke to run Increment on the control's UI
 * thread. Increment advances a shared position counter and redraws at once. Drawing goes through
 * an off-screen bitmap: background and squares are composed there, then copied onto the target
 * surface, both for timer frames and for normal OnPaint calls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;

namespace ZalriRix.CommonControls
{
    public partial class VbxProgressAnimation : UserControl, IDisposable
    {
        #region Fields

        private Color mSquareColor = Color.FromArgb(255, 0, 132, 105);
        private int mSquareWidth = 7;
        /// <summary>
        /// The position counter cycles through 0..80: below 40 the squares move right, and from 40
        /// up they move left.
        /// </summary>
        private const int MAX_COUNTER = 80;
        private System.Threading.Timer mTimer;
        private int mPositionCounter = 0;
        private int mVerticalPadding = 3;
        private int mNumTrailingSquares = 3;
        /// <summary>
        /// This interval is in milliseconds and is read only when Play creates the timer.
        /// </summary>
        private int mTimerInterval = 40;

        #endregion

        #region Ctor

        public VbxProgressAnimation()
        {
            InitializeComponent();
        }

        #endregion

        #region Dispose

        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Properties

        public Color SquareColor
        {
            get
            {
                return mSquareColor;
            }
            set
            {
                mSquareColor = value;
            }
        }

        /// <summary>
        /// A new value takes effect at the next Play.
        /// </summary>
        public int TimerInterval
        {
            get
            {
                return mTimerInterval;
            }
            set
            {
                mTimerInterval = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// The default erase is skipped because the whole client area is filled in the off-screen
        /// bitmap before it is copied to the screen.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DrawSquaresAtCurrentLocation(e.Graphics);
        }

        #endregion

        #region Methods

        private void DrawBackground(Graphics graphics, Rectangle drawRect)
        {
            graphics.FillRectangle(new SolidBrush(Color.White), drawRect);
            graphics.DrawRectangle(new Pen(Color.Black), drawRect);
        }

        /// <summary>
        /// Maps the counter to an x position. For example, with a width of 522, counter 20 gives
        /// 20/40*522 = 261 moving right, and counter 60 gives phase 20, so 522-261 = 261 moving
        /// left.
        /// </summary>
        private void DrawSquares(Graphics graphics, Rectangle drawRect)
        {
            bool forward = (mPositionCounter < (MAX_COUNTER / 2));
            int phaseCounter = forward ? mPositionCounter : (mPositionCounter - (MAX_COUNTER / 2));
            int currentPosition = (int)(phaseCounter * 1.0f / (MAX_COUNTER / 2) * drawRect.Width);

            if (!forward)
            {
                currentPosition = drawRect.Width - currentPosition;
            }

            // Main square
            Rectangle mainSquare = new Rectangle(currentPosition, drawRect.Y + mVerticalPadding, mSquareWidth, drawRect.Height - (mVerticalPadding * 2));
            // When moving left, currentPosition is the square's right edge, so with width 7, 261
            // becomes X 254.
            if (!forward)
            {
                    mainSquare.X -= mainSquare.Width;
            }
            graphics.FillRectangle(new SolidBrush(SquareColor), mainSquare);

            // Secondary squares
            for (int i = 0; i < mNumTrailingSquares; i++)
            {
                // With 3 trailing squares, 220/3 is 73 in integer division, giving alphas 254, 181
                // and 108 as i goes from 0 to 2.
                int alpha = 255 - ((220 / mNumTrailingSquares * i) + 1);
                Color color = Color.FromArgb(alpha, SquareColor);
                // Each trailing square sits (i+1)*(gap 3 + width) pixels behind the main square,
                // opposite the direction of travel.
                int x = forward ? (mainSquare.X - ((i + 1) * (3 + mainSquare.Width))) : (mainSquare.X + ((i + 1) * (3 + mainSquare.Width)));

                Rectangle square = new Rectangle(x, mainSquare.Y, mainSquare.Width, mainSquare.Height);
                graphics.FillRectangle(new SolidBrush(color), square);
            }
        }

        public void Play()
        {
            Stop();
            // A due time of 0 fires the first tick immediately, and this control is passed as the
            // callback state for Tick.
            mTimer = new System.Threading.Timer(VbxProgressAnimation.Tick, this, 0, mTimerInterval);
        }

        public void Stop()
        {
            if (mTimer != null)
            {
                mTimer.Dispose();
            }
        }

        private void UpdatePositionCounter()
        {
            // After 80 the counter is set to -1, so the increment below wraps it back to 0.
            if (mPositionCounter == MAX_COUNTER)
            {
                mPositionCounter = -1;
            }
            ++mPositionCounter;
        }

        private void Increment()
        {
            UpdatePositionCounter();
            // Runs on the UI thread via BeginInvoke and draws immediately instead of waiting for a
            // paint message.
            using (Graphics graphics = this.CreateGraphics()) { DrawSquaresAtCurrentLocation(graphics); }

        }

        private void DrawSquaresAtCurrentLocation(Graphics graphics)
        {
            Bitmap doubleBufferImage = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);
            Graphics doubleBufferGraphics = Graphics.FromImage(doubleBufferImage);
            doubleBufferGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            DrawBackground(doubleBufferGraphics, ClientRectangle);
            DrawSquares(doubleBufferGraphics, ClientRectangle);
            doubleBufferGraphics.Dispose();
            graphics.DrawImage(doubleBufferImage, new Point(0, 0));
            doubleBufferImage.Dispose();
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the control is touched only through BeginInvoke.
        /// </summary>
        public static void Tick(Object data)
        {
            if (data != null && data is VbxProgressAnimation)
            {
                VbxProgressAnimation animation = (VbxProgressAnimation)data;
                // BeginInvoke needs a window handle, so ticks that arrive before the handle exists
                // or after disposal are dropped.
                if (animation.IsDisposed || !animation.IsHandleCreated)
                {
                    return;
                }
                try
                {
                    // BeginInvoke can throw InvalidOperationException if the handle goes away
                    // between the check above and this call.
                    animation.BeginInvoke(new MethodInvoker(animation.Increment));
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The timer is disposed whatever the value of disposing is.
            if (mTimer != null)
            {
                mTimer.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

    }
}
