using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.DatabaseAdministration.Common
{
    internal static class UIManagement
    {
        internal static decimal DpiFactor = 1.0M;

        //Use these Top offsets for all Panels so we don't have to keep making the GUI make room for general text labels
        internal static int TopOfFirstControl { get { return (int)(40 * DpiFactor); } }

        internal static Color WorkingAreaBackColor     = Color.FromArgb(0, 127, 100);

        internal static Color ControlBackColor         = Color.LightGray;
        internal static Color EnabledTextColor         = Color.White;
        internal static Color DisabledTextColor        = Color.DarkGray;

        internal static Color DisabledListItemColor    = Color.Gray;
        internal static Color FeedbackTextColor        = Color.Khaki;

        /// <summary>
        /// Draw a rectangle around the provided text box
        /// </summary>
        /// <param name="e">System.Windows.Form.PaintEventArgs</param>
        /// <param name="textBox">System.Windows.Form.TextBox</param>
        internal static void DrawCustomTextBoxBorder(PaintEventArgs e, TextBox textBox)
        {
            // Height is fixed at 25 scaled by DpiFactor rather than taken from the text box, e.g.
            // 37 at a factor of 1.5.
            Rectangle rectangleBorder = new Rectangle(textBox.Location.X - 2, textBox.Location.Y - 3, textBox.Width + 3,
                                                      (int)(25 * DpiFactor));
            DrawBorder(e, rectangleBorder);
        }

        /// <summary>
        /// Draw a rectangle around the provided panel
        /// </summary>
        /// <param name="e">System.Windows.Form.PaintEventArgs</param>
        /// <param name="textBoxBackgroundPanel">System.Windows.Form.Panel</param>
        internal static void DrawCustomTextBoxBorder(PaintEventArgs e, Panel textBoxBackgroundPanel)
        {
            // The border is one pixel larger on every side, which is the +2 on width and height.
            Rectangle rectangleBorder = new Rectangle(textBoxBackgroundPanel.Location.X - 1, textBoxBackgroundPanel.Location.Y - 1, textBoxBackgroundPanel.Width + 2,
                                                      textBoxBackgroundPanel.Height + 2);
            DrawBorder(e, rectangleBorder);
        }

        /// <summary>
        /// Draw a rectangle around the provided listview
        /// </summary>
        /// <param name="e">System.Windows.Form.PaintEventArgs</param>
        /// <param name="listView">System.Windows.Form.ListView</param>
        internal static void DrawCustomSMBListViewBorder(PaintEventArgs e, SMBListView listView)
        {
            Rectangle rectangleBorder = new Rectangle(listView.Location.X - 1, listView.Location.Y - 1, listView.Width + 2, listView.Height + 2);
            DrawBorder(e, rectangleBorder);
        }

        /// <summary>
        /// Draw a rectangle around the provided NumericUpDown
        /// </summary>
        /// <param name="e">System.Windows.Form.PaintEventArgs</param>
        /// <param name="upDown">System.Windows.Form.NumericUpDown</param>
        internal static void DrawCustomNumericUpDownBorder(PaintEventArgs e, NumericUpDown upDown)
        {
            Rectangle rectangleBorder = new Rectangle(upDown.Location.X - 1, upDown.Location.Y - 3, upDown.Width + 3,
                                                      (int)(25 * DpiFactor));
            DrawBorder(e, rectangleBorder);
        }


        /// <summary>
        /// Draw the rectangle around the provided location and size
        /// </summary>
        /// <param name="e">System.Windows.Form.PaintEventArgs</param>
        /// <param name="borderRect">Rectangle of dimensions for which to draw the border</param>
        private static void DrawBorder(PaintEventArgs e, Rectangle borderRect)
        {
            // first draw a filled rectangle using the control back color
            using (SolidBrush brush = new SolidBrush(ControlBackColor))
            {
                // The fill is drawn before the outline so the outline stays visible; the caller's
                // control must be painted over the fill.
                e.Graphics.FillRectangle(brush, borderRect);
            }

            // then draw a white outline over it
            using (Pen pen = new Pen(Color.White, 1f))
            {
                e.Graphics.DrawRectangle(pen, borderRect);
            }
        }
    }
}
