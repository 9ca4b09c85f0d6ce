/*
 * Works out where a workflow arrow between two shortcut blocks should run and in which directions.
 * DetermineOrientation places the end point relative to the start point as one of eight compass
 * orientations. ResetArrow uses that orientation to set the start and end directions of the given
 * Arrow through Straight, SingleBend or DoubleBend, then moves both endpoints to block centres
 * with NewArrowTerminationPoint. The block size given to the constructor is the only state, and
 * every endpoint calculation reads it. StartDirection and EndDirection each give one direction
 * from two ShortCut locations, testing rows first and columns first respectively.
 */
#region Using

using System.Drawing;
using ZalriRix.MasterBuilder.CodePort.Controls;
using static ZalriRix.MasterBuilder.CodePort.Controls.Target;

#endregion Using

#pragma warning disable 1591

namespace ZalriRix.MasterBuilder.DesktopManagement
{
    internal class ArrowCalcs
    {
        #region Private

        /// <summary>
        /// Block size in pixels, halved to find a block's centre; both stay 0 with the
        /// parameterless constructor, so endpoints are then the unadjusted top-left points.
        /// </summary>
        private int blockWidth;
        private int blockHeight;

        #endregion Private

        #region Constructors

        public ArrowCalcs() { }

        public ArrowCalcs(int width, int height)
        {
            blockWidth = width;
            blockHeight = height;
        }

        #endregion Constructors

        #region Internal Helper Operations

        /// <summary>
        /// Direction an arrow leaves its start block: same row gives Left or Right by X, with equal
        /// X falling to Left; otherwise Up when the start has the larger Y (lower on screen), else
        /// Down.
        /// </summary>
        internal DrawMode StartDirection(ShortCut scStart, ShortCut scEnd)
        {
            if (scStart.Location.Y == scEnd.Location.Y) // same row
            {
                if (scStart.Location.X >= scEnd.Location.X)
                    return DrawMode.Left;
                else
                    return DrawMode.Right;
            }
            else if (scStart.Location.Y > scEnd.Location.Y)
                return DrawMode.Up;
            else
                return DrawMode.Down;
        }

        /// <summary>
        /// Columns are tested first here, unlike StartDirection: same X gives Up or Down by Y
        /// (equal Y falls to Up); otherwise Left when the start is further right, else Right. For
        /// start (0,0) and end (50,100) this gives Right while StartDirection gives Down.
        /// </summary>
        internal DrawMode EndDirection(ShortCut scStart, ShortCut scEnd)
        {
            if (scStart.Location.X == scEnd.Location.X) // same column
            {
                if (scStart.Location.Y >= scEnd.Location.Y)
                    return DrawMode.Up;
                else
                    return DrawMode.Down;
            }
            else if (scStart.Location.X > scEnd.Location.X)
                return DrawMode.Left;
            else
                return DrawMode.Right;
        }

        /// <summary>
        /// Turns a block's top-left location into its centre by adding half the block size with
        /// integer division; with 80x60 blocks, (100,200) becomes (140,230), and an odd width of 81
        /// still adds 40.
        /// </summary>
        internal Point NewArrowTerminationPoint(Point pt)
        {
            int x = blockWidth / 2;
            int y = blockHeight / 2;

            Point newpt = new Point(pt.X + x, pt.Y + y);
            return newpt;
        }

        /// <summary>
        /// Equal Y values count as Up.
        /// </summary>
        private static DrawMode InSameColumn(int originY, int destinationY)
        {
            if (originY < destinationY)
                return DrawMode.Down;
            else
                return DrawMode.Up;
        }

        /// <summary>
        /// Equal X values count as Left.
        /// </summary>
        private static DrawMode InSameRow(int originX, int destinationX)
        {
            if (originX < destinationX)
                return DrawMode.Right;
            else
                return DrawMode.Left;
        }

        /// <summary>
        /// Re-routes an arrow after its tasks move, changing and returning the same instance. If
        /// the orientation is unchanged only the endpoints move and DirStart/DirEnd are kept.
        /// Otherwise straight orientations set both directions equal, and diagonal ones take a
        /// vertical start and a horizontal end, with arrow.IsSingleBend choosing SingleBend or
        /// DoubleBend.
        /// </summary>
        internal Arrow ResetArrow(Arrow arrow, Point startTaskLocation,
                                  Point endTaskLocation)
        {
            Arrow.TaskOrientation orientation = DetermineOrientation(startTaskLocation, endTaskLocation);

            //if the new orientation matches the old orientation
            //then just rename the start and end points
            if (orientation == arrow.Orientation)
            {
                arrow.StartPoint = NewArrowTerminationPoint(startTaskLocation);
                arrow.EndPoint = NewArrowTerminationPoint(endTaskLocation);

                return arrow;
            }

            switch (orientation)
            {
                case Arrow.TaskOrientation.Up:
                    return Straight(arrow, startTaskLocation, endTaskLocation,
                        DrawMode.Up);

                case Arrow.TaskOrientation.Right:
                    return Straight(arrow, startTaskLocation, endTaskLocation,
                        DrawMode.Right);

                case Arrow.TaskOrientation.Down:
                    return Straight(arrow, startTaskLocation, endTaskLocation,
                        DrawMode.Down);

                case Arrow.TaskOrientation.Left:
                    return Straight(arrow, startTaskLocation, endTaskLocation,
                        DrawMode.Left);

                case Arrow.TaskOrientation.UpRight:
                    if (arrow.IsSingleBend)
                    {
                        return SingleBend(arrow, startTaskLocation, endTaskLocation,
                            DrawMode.Up, DrawMode.Right);
                    }
                    else
                    {
                        return DoubleBend(arrow, startTaskLocation, endTaskLocation,
                                                 Arrow.TaskOrientation.UpRight);
                    }

                case Arrow.TaskOrientation.DownRight:
                    if (arrow.IsSingleBend)
                    {
                        return SingleBend(arrow, startTaskLocation, endTaskLocation, DrawMode.Down, DrawMode.Right);
                    }
                    else
                    {
                        return DoubleBend(arrow, startTaskLocation, endTaskLocation,
                                                  Arrow.TaskOrientation.DownRight);
                    }

                case Arrow.TaskOrientation.DownLeft:
                    if (arrow.IsSingleBend)
                    {
                        return SingleBend(arrow, startTaskLocation, endTaskLocation, DrawMode.Down, DrawMode.Left);
                    }
                    else
                    {
                        return DoubleBend(arrow, startTaskLocation, endTaskLocation, Arrow.TaskOrientation.DownLeft);
                    }

                case Arrow.TaskOrientation.UpLeft:
                    if (arrow.IsSingleBend)
                    {
                        return SingleBend(arrow, startTaskLocation, endTaskLocation,
                            DrawMode.Up, DrawMode.Left);
                    }
                    else
                    {
                        return DoubleBend(arrow, startTaskLocation, endTaskLocation,
                                                 Arrow.TaskOrientation.UpLeft);
                    }
                // Any other orientation value leaves the arrow untouched.
                default:
                    break;
            }
            return arrow;
        }

        /// <summary>
        /// Used for the four axis-aligned orientations, where the start and end directions are the
        /// same.
        /// </summary>
        private Arrow Straight(Arrow arrow, Point startTaskLocation,
                               Point endTaskLocation, DrawMode direction)
        {
            arrow.DirEnd = direction;
            arrow.DirStart = direction;
            arrow.StartPoint = NewArrowTerminationPoint(startTaskLocation);
            arrow.EndPoint = NewArrowTerminationPoint(endTaskLocation);
            return arrow;
        }

        /// <summary>
        /// For each diagonal case ResetArrow passes the same direction pair DoubleBend would
        /// choose, so the bend count lies in arrow.IsSingleBend, not in the directions set here.
        /// </summary>
        private Arrow SingleBend(Arrow arrow, Point startTaskLocation,
                                 Point endTaskLocation, DrawMode startDir,
                                 DrawMode endDir)
        {
            arrow.DirEnd = endDir;
            arrow.DirStart = startDir;
            arrow.StartPoint = NewArrowTerminationPoint(startTaskLocation);
            arrow.EndPoint = NewArrowTerminationPoint(endTaskLocation);

            return arrow;
        }

        /// <summary>
        /// A non-diagonal orientation matches no case, so DirStart and DirEnd keep their old values
        /// while the endpoints are still recentred.
        /// </summary>
        private Arrow DoubleBend(Arrow arrow, Point startTaskLocation,
                                 Point endTaskLocation, Arrow.TaskOrientation orientation)
        {
            switch (orientation)
            {
                case Arrow.TaskOrientation.UpRight:
                    arrow.DirStart = DrawMode.Up;
                    arrow.DirEnd = DrawMode.Right;
                    break;

                case Arrow.TaskOrientation.DownRight:
                    arrow.DirStart = DrawMode.Down;
                    arrow.DirEnd = DrawMode.Right;
                    break;

                case Arrow.TaskOrientation.DownLeft:
                    arrow.DirStart = DrawMode.Down;
                    arrow.DirEnd = DrawMode.Left;
                    break;

                case Arrow.TaskOrientation.UpLeft:
                    arrow.DirStart = DrawMode.Up;
                    arrow.DirEnd = DrawMode.Left;
                    break;
            }

            arrow.StartPoint = NewArrowTerminationPoint(startTaskLocation);
            arrow.EndPoint = NewArrowTerminationPoint(endTaskLocation);
            return arrow;
        }

        /// <summary>
        /// Uses screen coordinates, where a smaller Y is higher: equal X gives Up or Down, equal Y
        /// gives Left or Right, anything else a diagonal. Ties lean Down and Left, so identical
        /// points give Down. Example: start (100,200) and end (300,50) differ on both axes with the
        /// end to the right and higher, giving UpRight.
        /// </summary>
        internal Arrow.TaskOrientation DetermineOrientation(Point start,
                                                           Point end)
        {
            if (start.X == end.X)
            {
                if (start.Y > end.Y)
                    return Arrow.TaskOrientation.Up;
                else
                    return Arrow.TaskOrientation.Down;
            }
            else if (start.Y == end.Y)
            {
                if (start.X >= end.X)
                    return Arrow.TaskOrientation.Left;
                else
                    return Arrow.TaskOrientation.Right;
            }
            // Both coordinates differ by now, so the >= here acts as >.
            if (start.X >= end.X)
            {
                if (start.Y > end.Y)
                    return Arrow.TaskOrientation.UpLeft;
                else
                    return Arrow.TaskOrientation.DownLeft;
            }
            else if (start.Y > end.Y)
                return Arrow.TaskOrientation.UpRight;
            else
                return Arrow.TaskOrientation.DownRight;
        }

        #endregion Internal Helper Operations
    }
}
