/*
 * Draws tick-mark rulers onto a Graphics supplied by the caller, using one black pen, one brush
 * and one Times New Roman font held as fields. DrawAllRulers outlines the area, then draws a
 * horizontal ruler offset down by vScroll and a vertical ruler offset right by hScroll.
 * DrawReportWriterStyle draws a separate horizontal ruler across a Panel. Both styles choose each
 * tick's length from where it falls in a repeating pattern and label the longest ticks. Dispose
 * releases the pen, font and brush, so every drawing call must come before it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class MBRuler : Component
    {
        private System.ComponentModel.IContainer components;

        // Default Constructors
        public MBRuler()
        {

        }
        /// <summary>
        ///  Draw the Top and Left rulers.
        /// </summary>
        /// <param name="g">Graphics Object</param>
        /// <param name="hScroll">Scroll Object (Horizontal)</param>
        /// <param name="vScroll">Scroll Object (Vertical)</param>
        /// <param name="width">Ruler Width</param>
        /// <param name="height">Ruler Height</param>
        Font _font = new Font("Times New Roman", 8);
        /// <summary>
        /// Shared by every drawing method and disposed in Dispose.
        /// </summary>
        SolidBrush _brush = new SolidBrush(Color.Black);
        Pen _pen = new Pen(Color.Black);
        /// <summary>
        /// The outline uses width - 1 and height - 1 so that its right and bottom edges fall inside
        /// a width by height area.
        /// </summary>
        public void DrawAllRulers(Graphics g, int hScroll, int vScroll, int width, int height)
        {
            g.DrawRectangle(this._pen, 0, 0, width - 1, height - 1);
            this.DrawTop(g, vScroll, width, height);
            this.DrawLeft(g, hScroll, width, height);
        }

        private void DrawTop(Graphics g, int vScroll, int width, int height)
        {
            // Top Ruler Points
            Point from = new Point(0, vScroll);
            Point to = new Point(0, vScroll + 8);
            Point string_pt = new Point(0, vScroll + 15);
            int RulerUnits = 0;
            // Starts at 1 and is incremented before the switch, so the first tick, at 12, takes
            // case 2.
            int groupings = 1;
            // Ticks are 6 pixels apart, from 12 up to but not including width. Example: 12 gives
            // groupings 2 and a length of 9, 18 gives 3 and a length of 8, and 96 gives 16.
            for (int loop = 12; loop < width; loop += 6)
            {
                groupings++;
                from.X = loop;
                from.Y = vScroll;
                to.X = loop;

                // Lengths within each group of sixteen ticks are 8 for odd positions, 9 for 2, 6,
                // 10 and 14, 10 for 4 and 12, 13 for 8, and 20 for 16.
                switch (groupings)
                {
                    case 1:
                    case 3:
                    case 5:
                    case 7:
                    case 9:
                    case 11:
                    case 13:
                    case 15:
                        to.Y = vScroll + 8;
                        break;
                    case 2:
                    case 6:
                    case 10:
                    case 14:
                        to.Y = vScroll + 9;
                        break;
                    case 4:
                    case 12:
                        to.Y = vScroll + 10;
                        break;
                    case 8:
                        to.Y = vScroll + 13;
                        break;
                    case 16:
                        to.Y = vScroll + 20;
                        // Resetting to 0 makes the next tick position 1, so a new group starts
                        // every 96 pixels (96, 192, ...).
                        groupings = 0;
                        // Integer division labels 96 as "1" and 192 as "2". The label sits 4
                        // pixels right of the tick, at the height set in string_pt.
                        RulerUnits = loop / 96;
                        string_pt.X = loop + 4;
                        g.DrawString(RulerUnits.ToString(), this._font, this._brush, string_pt);
                        break;
                }
                g.DrawLine(this._pen, from, to);
            }
        }

        private void DrawLeft(Graphics g, int hScroll, int width, int height)
        {
            // Left Ruler Points
            Point from = new Point(hScroll, 0);
            Point to = new Point(hScroll + 8, 0);
            Point string_pt = new Point(hScroll + 15, 0);
            int RulerUnits = 0;
            int groupings = 1;
            // Mirrors DrawTop with the axes swapped: ticks run down to height, start at hScroll
            // and grow rightward. Labels are drawn 4 pixels below their tick, at x = hScroll + 15.
            for (int loop = 12; loop < height; loop += 6)
            {
                groupings++;
                from.X = hScroll;
                from.Y = loop;
                to.Y = loop;

                switch (groupings)
                {
                    case 1:
                    case 3:
                    case 5:
                    case 7:
                    case 9:
                    case 11:
                    case 13:
                    case 15:
                        to.X = hScroll + 8;
                        break;
                    case 2:
                    case 6:
                    case 10:
                    case 14:
                        to.X = hScroll + 9;
                        break;
                    case 4:
                    case 12:
                        to.X = hScroll + 10;
                        break;
                    case 8:
                        to.X = hScroll + 13;
                        break;
                    case 16:
                        to.X = hScroll + 20;
                        groupings = 0;
                        RulerUnits = loop / 96;
                        string_pt.Y = loop + 4;
                        g.DrawString(RulerUnits.ToString(), this._font, this._brush, string_pt);
                        break;
                }
                g.DrawLine(this._pen, from, to);
            }

        }

        /// <summary>
        /// Draw a Report Writer style ruler.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="ruler"></param>
        internal void DrawReportWriterStyle(Graphics g, Panel ruler)
        {
            int loop = 0;
            // Five passes draw ticks from a starting y down to ruler.Height. The coarser the
            // spacing, the higher the start and the longer the tick. Spacings 96, 48, 24, 12 and 6
            // start at y 2, 4, 8, 12 and 16.
            for (int x = 95; x < ruler.Width; x += 96)
            {
                loop++;
                g.DrawLine(this._pen, x, 2, x, ruler.Height);
                // Numbers count the 96-pixel ticks from 1, placed at the tick's x and the top
                // edge.
                g.DrawString(loop.ToString(), this._font, this._brush, new Point(x, 0));
            }
            // The x values 47, 95, 143 and so on include every 96-pixel position, so those lines
            // are drawn again. The same overlap happens in the finer passes.
            for (int x = 47; x < ruler.Width; x += 48)
            {
                g.DrawLine(this._pen, x, 4, x, ruler.Height);
            }
            for (int x = 23; x < ruler.Width; x += 24)
            {
                g.DrawLine(this._pen, x, 8, x, ruler.Height);
            }
            for (int x = 11; x < ruler.Width; x += 12)
            {
                g.DrawLine(this._pen, x, 12, x, ruler.Height);
            }
            for (int x = 5; x < ruler.Width; x += 6)
            {
                g.DrawLine(this._pen, x, 16, x, ruler.Height);
            }
        }

        /// <summary>
        /// The pen, font and brush are disposed whatever the value of disposing, while the
        /// container is disposed only when disposing is true and the container has been created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }

            this._pen.Dispose();
            this._font.Dispose();
            this._brush.Dispose();

            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
