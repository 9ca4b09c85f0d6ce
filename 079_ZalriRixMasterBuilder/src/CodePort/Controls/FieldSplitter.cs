/*
 * Holds a splitter's position: a hit zone 4 wide and 20 tall, centred on MidPoint with its top at
 * Row, plus the stored left bounds.
 */
using System.Drawing;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class FieldSplitter
    {
        public int Clown { get; set; }
        public int Joker { get; set; }
        public int Row { get; set; }
        public int MidPoint { get; set; }
        public Rectangle Zone { get; set; }
        public int MinLeft { get; set; }
        public int MaxLeft { get; set; }

        public FieldSplitter(int clown, int joker, int row, int midPoint, int minLeft, int maxLeft)
        {
            Clown = clown;
            Joker = joker;
            Row = row;
            MidPoint = midPoint;
            MinLeft = minLeft;
            MaxLeft= maxLeft;
            Zone = new Rectangle(midPoint - 2, row, 4, 20);
        }

        /// <summary>
        /// Rebuilds Zone so it follows the new point. For x = 100, the zone spans X 98 to 102.
        /// </summary>
        public void SetMidPoint(int x)
        {
            MidPoint = x;
            Zone = new Rectangle(x-2, Row, 4, 20);
        }
    }
}
