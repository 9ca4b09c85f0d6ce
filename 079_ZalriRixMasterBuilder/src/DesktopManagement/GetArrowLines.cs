/*
 * Turns an Arrow's already computed endpoints and start direction into point sequences for drawing
 * as connected segments: two points for a straight arrow, three for one bend, four for two.
 */
#region Using System

using System.Drawing;
using ZalriRix.MasterBuilder.CodePort.Controls;
using static ZalriRix.MasterBuilder.CodePort.Controls.Target;

#endregion Using System

namespace ZalriRix.MasterBuilder.DesktopManagement
{
    /// <summary>
    /// Builds the System.Drawing.Point[] line segments used to draw an arrow.
    /// </summary>
    internal class GetArrowLines
    {
        /// <summary>
        /// Only the two endpoints; no direction is consulted.
        /// </summary>
        internal static Point[] StraightLine(Arrow arrow)
        {
            return new[]
            {
                new Point(arrow.StartPoint.X, (arrow.StartPoint.Y)),
                new Point(arrow.EndPoint.X, (arrow.EndPoint.Y))
            };
        }

        /// <summary>
        /// The corner takes the start X and end Y when the arrow leaves vertically, or the end X
        /// and start Y when it leaves horizontally; start (10,10), end (50,80) and DirStart Down
        /// give the corner (10,80).
        /// </summary>
        internal static Point[] SingleBend(Arrow arrow)
        {
            var pointArray = new Point[3];
            pointArray[0] = new Point(arrow.StartPoint.X, (arrow.StartPoint.Y));
            switch (arrow.DirStart)
            {
                case DrawMode.Up:
                case DrawMode.Down:
                    //If the arrow is like
                    //  |__V
                    // (^)
                    pointArray[1] = new Point(arrow.StartPoint.X, (arrow.EndPoint.Y));
                    break;

                case DrawMode.Right:
                case DrawMode.Left:
                    //If the arrow is like
                    // (>)
                    //  |(V)
                    pointArray[1] = new Point(arrow.EndPoint.X, (arrow.StartPoint.Y));
                    break;
            }
            pointArray[2] = new Point(arrow.EndPoint.X, arrow.EndPoint.Y);
            return pointArray;
        }

        internal static Point[] DoubleBend(Arrow arrow)
        {
            // The variant is chosen by the enum member's name, so any DrawMode whose name contains
            // Up or Down is drawn vertical first.
            if (arrow.DirStart.ToString().Contains("Up") || arrow.DirStart.ToString().Contains("Down"))
                return DoubleBendVeticalFirst(arrow);
            else
                return DoubleBendHorizontalFirst(arrow);
        }
        /// <summary>
        /// Runs vertically to the Y midway between start and end, across to the end X, then to the
        /// end; with start Y 100 and end Y 40, halfway is 30 and the crossing is at Y 70.
        /// </summary>
        private static Point[] DoubleBendVeticalFirst(Arrow arrow)
        {
            var pointArray = new Point[4];
            int halfway = CalcDiff(arrow.StartPoint.Y, arrow.EndPoint.Y);

            pointArray[0] = new Point(arrow.StartPoint.X, arrow.StartPoint.Y);
            pointArray[1] = new Point(arrow.StartPoint.X, arrow.StartPoint.Y - halfway);
            pointArray[2] = new Point(arrow.EndPoint.X, arrow.StartPoint.Y - halfway);
            pointArray[3] = new Point(arrow.EndPoint.X, arrow.EndPoint.Y);
            return pointArray;
        }
        /// <summary>
        /// Horizontal counterpart: the vertical crossing sits at the X midway between start and
        /// end.
        /// </summary>
        private static Point[] DoubleBendHorizontalFirst(Arrow arrow)
        {
            var pointArray = new Point[4];
            int halfway = CalcDiff(arrow.StartPoint.X, arrow.EndPoint.X);

            pointArray[0] = new Point(arrow.StartPoint.X, arrow.StartPoint.Y);
            pointArray[1] = new Point(arrow.StartPoint.X - halfway, arrow.StartPoint.Y);
            pointArray[2] = new Point(arrow.StartPoint.X - halfway, arrow.EndPoint.Y);
            pointArray[3] = new Point(arrow.EndPoint.X, arrow.EndPoint.Y);
            return pointArray;
        }

        /// <summary>
        /// Half the signed difference, truncated toward zero, so subtracting it from p1 lands on
        /// the midpoint; p1 10 and p2 15 give -2, placing the midpoint at 12.
        /// </summary>
        private static int CalcDiff(int p1, int p2)
        {
            return (p1 - p2) / 2;
        }
    }
}
