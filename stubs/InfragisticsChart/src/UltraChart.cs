// Stand-in for the chart renderer the dashboard and the review charts plug into (Infragistics
// UltraChart). The renderer itself is not available here; this holds only the types the
// program's own chart layers and labels are written against: the scene of primitives a layer
// adds lines to, the axes it maps values through, and the label and layer interfaces. Nothing
// here draws.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Core.Layers;

namespace Infragistics.UltraChart.Shared.Events { }

namespace Infragistics.UltraChart.Shared.Styles
{
    public enum LineCapStyle { NoAnchor, Flat, Round, Square, ArrowAnchor }

    public enum LineDrawStyle { Solid, Dash, Dot, DashDot, DashDotDot }

    /// <summary>How a line's ends and dashes are drawn.</summary>
    public class LineStyle
    {
        public LineStyle(LineCapStyle startStyle, LineCapStyle endStyle, LineDrawStyle drawStyle)
        {
            StartStyle = startStyle;
            EndStyle = endStyle;
            DrawStyle = drawStyle;
        }

        public LineCapStyle StartStyle { get; set; }
        public LineCapStyle EndStyle { get; set; }
        public LineDrawStyle DrawStyle { get; set; }
    }
}

namespace Infragistics.UltraChart.Resources
{
    /// <summary>Gives the text of a chart label from the values the renderer puts in the context.</summary>
    public interface IRenderLabel
    {
        string ToString(Hashtable context);
    }
}

namespace Infragistics.UltraChart.Data
{
    /// <summary>The data a chart is drawn from.</summary>
    public interface IChartData
    {
    }
}

namespace Infragistics.UltraChart.Core.ColorModel
{
    /// <summary>The colours a chart gives its series.</summary>
    public interface IColorModel
    {
    }
}

namespace Infragistics.UltraChart.Core
{
    /// <summary>The chart a layer belongs to.</summary>
    public interface IChartComponent
    {
    }

    /// <summary>The chart engine that owns the layers.</summary>
    public class ChartCore
    {
    }

    /// <summary>The primitives of one chart drawing, in drawing order.</summary>
    public class SceneGraph : IEnumerable
    {
        private readonly List<Primitive> primitives = new List<Primitive>();

        public int Count => primitives.Count;

        public void Add(Primitive primitive)
        {
            primitives.Add(primitive);
        }

        public IEnumerator GetEnumerator() => primitives.GetEnumerator();
    }
}

namespace Infragistics.UltraChart.Core.Layers
{
    /// <summary>An axis: maps a data value to a pixel position and back.</summary>
    public interface IAdvanceAxis
    {
        object Minimum { get; }
        object Maximum { get; }
        double Map(object value);
        object MapInverse(double position);
    }

    /// <summary>A layer of a chart that adds its primitives to the scene.</summary>
    public interface ILayer
    {
        Core.ChartCore ChartCore { get; set; }
        Core.ColorModel.IColorModel ChartColorModel { get; set; }
        Core.IChartComponent ChartComponent { get; set; }
        Data.IChartData ChartData { get; set; }
        Hashtable Grid { get; set; }
        string LayerID { get; set; }
        Rectangle OuterBound { get; set; }
        bool Visible { get; set; }
        void FillSceneGraph(Core.SceneGraph scene);
        string GetDataInvalidMessage();
        Rectangle GetInnerBounds();
    }
}

namespace Infragistics.UltraChart.Core.Primitives
{
    /// <summary>Fill and stroke colours of a primitive.</summary>
    public class PaintElement
    {
        public Color Fill { get; set; }
        public Color Stroke { get; set; }
    }

    /// <summary>Anything drawn in a scene.</summary>
    public abstract class Primitive
    {
        public PaintElement PE { get; set; } = new PaintElement();
        /// <summary>The series path the primitive belongs to; null for added shapes.</summary>
        public string Path { get; set; }
    }

    /// <summary>One plotted value and where it is drawn.</summary>
    public class DataPoint : Primitive
    {
        public DataPoint(Point point)
        {
            this.point = point;
        }

        public Point point;
    }

    /// <summary>A series drawn as connected points.</summary>
    public class Polyline : Primitive
    {
        public Polyline(DataPoint[] points)
        {
            this.points = points;
        }

        public DataPoint[] points;
    }

    public class Line : Primitive
    {
        public Line(Point p1, Point p2, Shared.Styles.LineStyle lineStyle)
        {
            this.p1 = p1;
            this.p2 = p2;
            this.lineStyle = lineStyle;
        }

        public Point p1;
        public Point p2;
        public Shared.Styles.LineStyle lineStyle;
    }
}
