using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Control that is used to notify users of current progress
    /// </summary>
    public class MBProgressBar : UserControl
    {
        int _value;
        int _lastCompleted;
        float _percent;

        IContainer components;

        /// <summary>
        /// Gets or sets the maximum number
        /// </summary>
        public int Maximum { get; set; }

        /// <summary>
        /// Gets or sets the current value
        /// </summary>
        public int Value
        {
            get
            {
                return _value;
            }

            set
            {
                _value = value;
                // This is a fraction of Maximum, e.g. Value 45 with Maximum 200 gives 0.225.
                _percent = _value / (float)Maximum;

                // A repaint happens only when the whole percent changes. With Maximum 200, Values
                // 44 and 45 give 0.22 and 0.225, both 22, so the second set does not repaint.
                int completed = (int)(_percent * 100);

                if (_lastCompleted != completed)
                {
                    _lastCompleted = completed;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// MBProgressBar constructor
        /// </summary>
        public MBProgressBar()
        {
            InitializeComponent();
            // The default of 100 makes Value read directly as a percent.
            Maximum = 100;
        }

        #region Custom Drawing Stuff

        private void MBProgressBar_Paint(object sender, PaintEventArgs e)
        {

            // At zero only the background image shows.
            if (_value == 0)
            {
                return;
            }

            // This is the fill width in pixels, e.g. Width 209 at 0.225 gives 47.
            int percentage = (int)(Width * _percent);

            // The fill starts 1 pixel in and is 3 pixels shorter than the control. Its width is
            // then held between 1 and Width - 2.
            Rectangle highlight = new Rectangle(1, 1, this.Width, this.Height - 3);
            using (Pen b = new Pen(Color.LightGreen))
            {
                // Points will fail to be created if width < 0: do a min on this - may result in brief flicker when resizing progress bar, but will work properly
                highlight.Width = Math.Min(Math.Max(1, percentage), this.Width - 2);
                using (LinearGradientBrush brush = new LinearGradientBrush(highlight, Color.PaleGreen, Color.ForestGreen, LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, highlight);
                    // The light line along the bottom of the fill uses the unclamped width.
                    e.Graphics.DrawLine(b, 2, highlight.Height + 1, percentage, highlight.Height + 1);
                }
            }
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method - Do not modify 
        /// the contents of this method with the code editor.
        /// </summary> 
        void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.Progress_Bar;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.DoubleBuffered = true;
            this.Name = "MBProgressBar";
            this.Size = new System.Drawing.Size(209, 22);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MBProgressBar_Paint);

            this.ResumeLayout(false);
        }

        #endregion
    }
}
