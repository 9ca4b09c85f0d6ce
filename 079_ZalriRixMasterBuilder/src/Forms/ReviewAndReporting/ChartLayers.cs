/*
 * Draws a statistics overlay on an Infragistics UltraChart as an ILayer: a mean line, lines at the
 * mean plus and minus one standard deviation, or a least-squares best-fit line. The chart hands
 * its scene graph to FillSceneGraph, which picks out each Polyline that has a path and calls the
 * Plot method selected by ChartLayerType for it. Each Plot method turns the polyline's pixel
 * points back into data values through the axes held in Grid, computes its statistic, and maps the
 * result forward to pixels. It then adds a new Line running from data x 0 to the x axis maximum,
 * stroked in the series' fill colour. Grid must hold "X" and "Y" axis entries before the scene is
 * filled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.UltraChart.Core;
using Infragistics.UltraChart.Core.ColorModel;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Data;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Shared.Styles;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    /// <summary>
    /// The statistics overlay a ChartLayers draws, in the order of the review charts' Statistics
    /// menu.
    /// </summary>
    public enum ChartLayerType
    {
        /// <summary>
        /// FillSceneGraph returns at once for this value and adds nothing to the scene.
        /// </summary>
        None,
        Mean,
        StandardDeviation,
        BestFit
    }

    /// <summary>
    /// The properties only store what the chart assigns; all drawing happens in FillSceneGraph and
    /// the private helpers below.
    /// </summary>
    public class ChartLayers : ILayer
    {
        protected Rectangle mOuterBounds = new Rectangle(0, 0, 0, 0);
        protected Rectangle mInnerBounds = new Rectangle(0, 0, 0, 0);
        private ChartLayerType mChartLayerType = ChartLayerType.None;

        #region Conventions API

        private ChartCore mChartCore;
        private IColorModel mColorModel;
        private IChartComponent mChartComponent;
        private IChartData mChartData;
        /// <summary>
        /// Expected to map "X" and "Y" to IAdvanceAxis objects; a missing key gives null from the
        /// Hashtable, so the first axis call in a Plot method would throw.
        /// </summary>
        private Hashtable mGrid = new Hashtable();
        private string mLayerName = string.Empty;
        private bool mVisible;

        public ChartLayers()
        {

        }

        #endregion


        #region Properties

        /// <summary>
        /// FillSceneGraph reads this on every call, so a change takes effect on the next redraw.
        /// </summary>
        public ChartLayerType ChartLayerType
        {
            get
            {
                return mChartLayerType;
            }
            set
            {
                mChartLayerType = value;
            }
        }

        public ChartCore ChartCore
        {
            get
            {
                return mChartCore;
            }
            set
            {
                mChartCore = value;
            }
        }

        public IColorModel ChartColorModel
        {
            get
            {
                return mColorModel;
            }
            set
            {
                mColorModel = value;
            }
        }

        public IChartComponent ChartComponent
        {
            get
            {
                return mChartComponent;
            }
            set
            {
                mChartComponent = value;
            }
        }

        public IChartData ChartData
        {
            get
            {
                return mChartData;
            }
            set
            {
                mChartData = value;
            }
        }


        public Hashtable Grid
        {
            get
            {
                return mGrid;
            }
            set
            {
                mGrid = value;
            }
        }

        public string LayerID
        {
            get
            {
                return mLayerName;
            }
            set
            {
                mLayerName = value;
            }
        }

        public Rectangle OuterBound
        {
            get
            {
                return mOuterBounds;
            }
            set
            {
                mOuterBounds = value;
            }
        }


        public bool Visible
        {
            get
            {
                return mVisible;
            }
            set
            {
                mVisible = value;
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Draws one overlay per series polyline, so a chart with three series gets three mean
        /// lines, or three best-fit lines, or six deviation lines.
        /// </summary>
        public void FillSceneGraph(SceneGraph scene)
        {
            if (ChartLayerType == ChartLayerType.None) 
            {
                return;
            }

            // The matching polylines are gathered first, so the scene is not added to while it is
            // still being enumerated.
            List<Polyline> lines = new List<Polyline>();
            foreach (Primitive primitive in scene)
            {
                if (primitive is Polyline && primitive.Path != null)
                {
                    lines.Add((Polyline)primitive);
                }
            }
                        
            foreach (Polyline line in lines)
            {
                if (ChartLayerType == ChartLayerType.Mean)
                {
                    //Plot Mean in the Scenegraph
                    PlotMean(line.points, line.PE.Fill, scene);
                }
                else if (ChartLayerType == ChartLayerType.BestFit)
                {
                    //Plot BestFit in the Scenegraph
                    PlotBestFit(line.points, line.PE.Fill, scene);
                }
                else if (ChartLayerType == ChartLayerType.StandardDeviation)
                {
                    //Plot Standard Deviation in the Scenegraph
                    PlotStandardDeviation(line.points, line.PE.Fill, scene);
                }
            }
        }

        /// <summary>
        /// Averages the data-space Y values, not pixel positions, by mapping each point back
        /// through the Y axis; with no points the sum stays 0 and 0 is returned.
        /// </summary>
        private double GetMean(DataPoint[] pointSet)
        {
            IAdvanceAxis yAxis = (IAdvanceAxis)mGrid["Y"];
            IAdvanceAxis xAxis = (IAdvanceAxis)mGrid["X"];
            double mean = 0;
            foreach (DataPoint point in pointSet)
            {
                mean += (double)yAxis.MapInverse(point.point.Y);
            }
            // This check keeps an empty set from dividing by zero.
            if (pointSet.Length > 0)
            {
                mean = mean / pointSet.Length;
            }
            return mean;
        }

        /// <summary>
        /// Fits y = m·x + b with m = r·(ySD/xSD), where r is the Pearson correlation and both SDs
        /// are population values (divided by n). For example, points (1,2), (2,4), (3,6) give x=6,
        /// y=12, xy=28, x²=14, y²=56, so r = (28 − 24)/√(2·8) = 1, m = 1·(√(8/3)/√(2/3)) = 2 and b
        /// = 4 − 2·2 = 0.
        /// </summary>
        private void PlotBestFit(DataPoint[] pointSet, Color fillColor, SceneGraph scene)
        {
            IAdvanceAxis yAxis = (IAdvanceAxis)mGrid["Y"];
            IAdvanceAxis xAxis = (IAdvanceAxis)mGrid["X"];
            double r;
            double x = 0;
            double y = 0;
            double xy = 0;
            double xSquare = 0;
            double ySquare = 0;

            int n = pointSet.Length;

            foreach (DataPoint point in pointSet)
            {
                // Each mapped value is rounded to a whole number before it is summed; Math.Round
                // sends midpoints to the even neighbour, so 2.5 becomes 2.
                x += System.Math.Round((double)xAxis.MapInverse(point.point.X));
                xSquare += Math.Pow(System.Math.Round((double)xAxis.MapInverse(point.point.X)), 2);
                y += System.Math.Round((double)yAxis.MapInverse(point.point.Y));
                ySquare += Math.Pow(System.Math.Round((double)yAxis.MapInverse(point.point.Y)), 2);
                xy += System.Math.Round((double)xAxis.MapInverse(point.point.X)) * System.Math.Round((double)yAxis.MapInverse(point.point.Y));
            }

            double xMean = x / n;
            double yMean = y / n;
            double xDivVar = 0;
            double yDivVar = 0;
            foreach (DataPoint point in pointSet)
            {
                xDivVar += Math.Pow(System.Math.Round((double)xAxis.MapInverse(point.point.X)) - xMean, 2);
                yDivVar += Math.Pow(System.Math.Round((double)yAxis.MapInverse(point.point.Y)) - yMean, 2);
            }
            // This is the computational form of Pearson's r, built from the raw sums collected in
            // the first loop.
            r = (xy - ((x * y) / n)) / System.Math.Sqrt((xSquare - (Math.Pow(x, 2) / n)) * (ySquare - (Math.Pow(y, 2) / n)));
            double xSD = Math.Sqrt(xDivVar / n);
            double ySD = Math.Sqrt(yDivVar / n);
            // The second loop supplies the squared deviations from the means that make up the two
            // population standard deviations.
            double m = r * (ySD / xSD);
            double b = yMean - m * xMean;
            // The line starts at the intercept b at data x 0 and ends at the x axis maximum, where
            // its y is m·Maximum + b; the mapped pixel coordinates are truncated to int.
            Point pt1 = new Point((int)xAxis.Map(0), (int)yAxis.Map(b));
            Point pt2 = new Point((int)xAxis.Map(xAxis.Maximum), (int)yAxis.Map((double)xAxis.Maximum * m + b));
            LineStyle style = new LineStyle(LineCapStyle.NoAnchor, LineCapStyle.NoAnchor, LineDrawStyle.Dot);
            Line line = new Line(pt1, pt2, style);
            line.PE.Stroke = fillColor;
            // Add the best fit line to the scenegraph...
            scene.Add(line);

        }

        /// <summary>
        /// Adds two dotted horizontal lines at mean ± population standard deviation of the Y data
        /// values. For example, values 2, 4, 6 give mean 4 and squared deviations 4+0+4=8, so SD =
        /// √(8/3) ≈ 1.63, and the lines sit near 5.63 and 2.37.
        /// </summary>
        private void PlotStandardDeviation(DataPoint[] pointSet, Color fillColor, SceneGraph scene)
        {
            IAdvanceAxis yAxis = (IAdvanceAxis)mGrid["Y"];
            IAdvanceAxis xAxis = (IAdvanceAxis)mGrid["X"];

            double mean = GetMean(pointSet);
            double standardDeviation = 0;
            foreach (DataPoint point in pointSet)
            {
                double j = (Double)yAxis.MapInverse(point.point.Y);
                standardDeviation += System.Math.Pow((j - mean),2);
            }
            // The division is by n, not n−1, so this is the population standard deviation.
            standardDeviation = System.Math.Sqrt(standardDeviation / pointSet.Length);

            #region Draw SD Layer - Plus

            // Both ends share the same y, so the upper line is horizontal across data x 0 to the
            // axis maximum.
            Point pt1 = new Point((int)xAxis.Map(0), (int)yAxis.Map(mean + standardDeviation));

            Point pt2 = new Point((int)xAxis.Map(xAxis.Maximum), (int)yAxis.Map(mean + standardDeviation));
            LineStyle style = new LineStyle(LineCapStyle.NoAnchor, LineCapStyle.NoAnchor, LineDrawStyle.Dot);
            Line line = new Line(pt1, pt2, style);
            line.PE.Stroke = fillColor;
            // Add the upper deviation line to the scenegraph...
            scene.Add(line);

            #endregion

            #region Draw SD Layer - Minus

            // The points are rebuilt for the lower line because Point is a value type; the upper
            // Line already holds its own endpoints.
            pt1 = new Point((int)xAxis.Map(0), (int)yAxis.Map(mean - standardDeviation));
            pt2 = new Point((int)xAxis.Map(xAxis.Maximum), (int)yAxis.Map(mean - standardDeviation));
            LineStyle style1 = new LineStyle(LineCapStyle.NoAnchor, LineCapStyle.NoAnchor, LineDrawStyle.Dot);
            Line line1 = new Line(pt1, pt2, style1);
            line1.PE.Stroke = fillColor;
            // Add the lower deviation line to the scenegraph...
            scene.Add(line1);

            #endregion
        }

        private void PlotMean(DataPoint[] pointSet, Color fillColor, SceneGraph scene)
        {
            IAdvanceAxis yAxis = (IAdvanceAxis)mGrid["Y"];
            IAdvanceAxis xAxis = (IAdvanceAxis)mGrid["X"];

            // Returning early for an empty set avoids drawing a line at the 0 that GetMean would
            // give.
            if (pointSet == null || pointSet.Length <= 0)
            {
                return;
            }

            double mean = GetMean(pointSet);

            // The mean line is solid, while the deviation and best-fit lines are dotted, so the
            // overlays can be told apart when colours match.
            Point pt1 = new Point((int)xAxis.Map(0), (int)yAxis.Map(mean));
            Point pt2 = new Point((int)xAxis.Map(xAxis.Maximum), (int)yAxis.Map(mean));
            LineStyle style = new LineStyle(LineCapStyle.NoAnchor, LineCapStyle.NoAnchor, LineDrawStyle.Solid);
            Line line = new Line(pt1, pt2, style);
            line.PE.Stroke = fillColor;

            // Add the Mean to the scenegraph...
            scene.Add(line);
        }

        #endregion

        #region ILayer Members

        /// <summary>
        /// Always returns an empty message, for any data.
        /// </summary>
        public string GetDataInvalidMessage()
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns mInnerBounds, which starts as an empty rectangle at the origin.
        /// </summary>
        public Rectangle GetInnerBounds()
        {
            return mInnerBounds;
        }

        #endregion
    }
}
