using System.Drawing;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// A drop spot on one side of a desktop shortcut where an arrow can start or end: its box on the
    /// desktop, the direction an arrow leaves or enters by, and the ID of the shortcut it belongs to.
    /// </summary>
    public class Target
    {
        public enum DrawMode
        {
            None,
            Up,
            Down,
            Left,
            Right
        }

        public Target(Rectangle box, DrawMode direction, int parent)
        {
            Box = box;
            Direction = direction;
            Parent = parent;
        }

        public Rectangle Box { get; private set; }
        public DrawMode Direction { get; private set; }
        public int Parent { get; private set; }
    }

    /// <summary>
    /// An arrow between two desktop shortcuts (or, as a connector, a free line) with its end points,
    /// the directions it leaves and enters by, and the IDs of the shortcuts it joins.
    /// </summary>
    public class Arrow
    {
        public enum TaskOrientation
        {
            Up,
            Down,
            Left,
            Right,
            UpRight,
            DownRight,
            UpLeft,
            DownLeft
        }

        public Arrow()
        {
        }

        public Arrow(Arrow arrow)
        {
            StartPoint = arrow.StartPoint;
            EndPoint = arrow.EndPoint;
            DirStart = arrow.DirStart;
            DirEnd = arrow.DirEnd;
            OriginTask = arrow.OriginTask;
            DestinationTask = arrow.DestinationTask;
            IsSingleBend = arrow.IsSingleBend;
            IsConnector = arrow.IsConnector;
            IsDeletable = arrow.IsDeletable;
            Orientation = arrow.Orientation;
        }

        /// <summary>A straight line from start to end; a connector when drawn freely on the desktop.</summary>
        public Arrow(Point startPoint, Point endPoint, bool isConnector)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            IsConnector = isConnector;
        }

        /// <summary>An arrow into the shortcut at destinationTask, bent once or twice.</summary>
        public Arrow(Point startPoint, Point endPoint, bool isSingleBend, int destinationTask)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            IsSingleBend = isSingleBend;
            DestinationTask = destinationTask;
        }

        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
        public Target.DrawMode DirStart { get; set; }
        public Target.DrawMode DirEnd { get; set; }
        public int OriginTask { get; set; }
        public int DestinationTask { get; set; }
        public bool IsSingleBend { get; set; }
        public bool IsConnector { get; set; }
        public bool IsDeletable { get; set; }
        public TaskOrientation Orientation { get; set; }
    }
}
