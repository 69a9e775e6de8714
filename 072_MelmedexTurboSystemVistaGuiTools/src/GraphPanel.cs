using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Melmedex.TurboSystem.VistaGuiTools
{
    /// <summary>
    ///   Wrapper for the graph panel, which contains the method used to draw the graph. A panel is used instead of a form
    ///   to allow easier integration of the panel into the GUI form.
    /// </summary>
    public class GraphPanel : Panel
    {
        private Point _lastpoint; // used to track the last mouse move position    

        /// <summary>Graph datasets - used for line plots. A list is used to push back each new series of plots. Each data series
        /// is structured as a list of lines (e.g. 5 lines), where each line is a list of points.</summary>
        private List<List<List<PointF>>> _dataSets;

        /// <summary>Graph data points - used for scatter plots.</summary>
        private List<GraphPoint> _dataPoints;

        /// <summary>Graph datapoint colors.</summary>
        private static List<Color> _penColors = new List<Color>() { Color.Red, Color.Blue, Color.Green, Color.Purple, Color.Orange, 
            Color.HotPink, Color.Black, Color.Coral, Color.DarkGray, Color.IndianRed, Color.DarkOrange, Color.Aqua,
            Color.DarkKhaki, Color.Yellow, Color.Honeydew, Color.LightBlue, Color.Chocolate, Color.Khaki,  
            Color.Navy, Color.Ivory};

        /// <summary>Title of the graph.</summary>
        private string _title;

        /// <summary>Flag to indicate whether the legend should be shown on the graph.</summary>
        private bool _showLegend;

        /// <summary>Title of the first data series label.</summary>
        private string _legendTitle;

        /// <summary>Title of the second data series label.</summary>
        private string _legendTitle2;

        /// <summary>Keys of the first data series.</summary>
        private List<string> _legendKey;

        /// <summary>Keys of the second data series.</summary>
        private List<string> _legendKey2;

        /// <summary>x-axis title.</summary>
        private string _xTitle;

        /// <summary>y-axis title.</summary>
        private string _yTitle;

        /// <summary>Lower value of the x-axis.</summary>
        private float _xLower;

        /// <summary>Upper value of the x-axis.</summary>
        private float _xUpper;

        /// <summary>Lower value of the y-axis.</summary>
        private float _yLower;

        /// <summary>Upper value of the y-axis.</summary>
        private float _yUpper;

        /// <summary>Number of tick marks to plot for the x-axis.</summary>
        private int _nTicksX;

        /// <summary>Number of tick marks to plot for the y-axis.</summary>
        private int _nTicksY;

        /// <summary>Flag to indicate whether to show grid lines for the graph.</summary>
        private bool _showGrid;

        /// <summary>Sets of dashing patterns</summary>
        private static List<float[]> _dashPatterns = new List<float[]> 
        { 
          new float[] { 1 },
          new float[] { 30, 10},
          new float[] { 10, 5 },
          new float[] { 2, 2 },
          new float[] { 30, 2,2,2 },
          new float[] { 30, 2,2,2,2,2,2,2 } 
        };

        // dummy patterns for legend. Smaller dimensions required as they are used in Pen drawing in the legend
        private static List<float[]> _legendDashPatterns = new List<float[]> 
        { 
          new float[] { 1 },
          new float[] { 6, 2},
          new float[] { 2,  1 },
          new float[] { 0.4f, 0.4f },
          new float[] { 6, 0.4f,0.4f,0.4f },
          new float[] { 6, 0.4f,0.4f,0.4f,0.4f,0.4f,0.4f,0.4f } 
        };
                
        /// <summary>Datasets are a list of plot data, and can be a mixture of line and scatter plots. A list is used to push back
        /// each new series of plots. Each data series (list) is structured as a list of lines (e.g. 5 lines), where each line is a list of points.</summary>
        public List<List<List<PointF>>> DataSets
        {
            get { return _dataSets; }
            set { _dataSets = value; }
        }

        ///<summary>DataPoints are data points that are to be marked. These can be used to show the current location of the optimisation, the start point and the optimal point.</summary>
        public List<GraphPoint> DataPoints
        {
            get { return _dataPoints; }
            set { _dataPoints = value; }
        }

        /// <summary>Graph title.</summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>Flag to indicate whether to display the legend.</summary>
        public bool ShowLegend
        {
            get { return _showLegend; }
            set { _showLegend = value; }
        }

        /// <summary>Title of first data series in the legend.</summary>
        public string LegendTitle
        {
            get { return _legendTitle; }
            set { _legendTitle = value; }
        }

        /// <summary>Title of second data series in the legend.</summary>
        public string LegendTitle2
        {
            get { return _legendTitle2; }
            set { _legendTitle2 = value; }
        }

        /// <summary>Keys of first data series type for the legend.</summary>
        public List<string> LegendKey
        {
            get { return _legendKey; }
            set { _legendKey = value; }
        }

        /// <summary>Keys of second data series type for the legend.</summary>
        public List<string> LegendKey2
        {
            get { return _legendKey2; }
            set { _legendKey2 = value; }
        }

        /// <summary>x-axis title.</summary>
        public string XTitle
        {
            get { return _xTitle; }
            set { _xTitle = value; }
        }

        /// <summary>y-axis title.</summary>
        public string YTitle
        {
            get { return _yTitle; }
            set { _yTitle = value; }
        }

        /// <summary>Lower value of x-axis.</summary>
        public float XLower
        {
            get { return _xLower; }
            set { _xLower = value; }
        }

        /// <summary>Upper value of x-axis.</summary>
        public float XUpper
        {
            get { return _xUpper; }
            set { _xUpper = value; }
        }

        /// <summary>Lower value of y-axis.</summary>
        public float YLower
        {
            get { return _yLower; }
            set { _yLower = value; }
        }

        /// <summary>Upper value of y-axis.</summary>
        public float YUpper
        {
            get { return _yUpper; }
            set { _yUpper = value; }
        }

        /// <summary>Number of tick marks on the x-axis.</summary>
        public int NTicksX
        {
            get { return _nTicksX; }
            set { _nTicksX = value; }
        }

        /// <summary>Number of tick marks on the y-axis.</summary>
        public int NTicksY
        {
            get { return _nTicksY; }
            set { _nTicksY = value; }
        }

        /// <summary>Flag to indicate whether to display grid lines.</summary>
        public bool ShowGrid
        {
            get { return _showGrid; }
            set { _showGrid = value; }
        }

        /// <summary>Constructor to set up panel, and default the graph properties.</summary>
        public GraphPanel()
            : base()
        {
            // Make panel double buffered
            DoubleBuffered = true;

            _lastpoint = Point.Empty;

            // default series of plots to empty
            _dataSets = new List<List<List<PointF>>>();
            _dataPoints = new List<GraphPoint>();

            // default titles
            _title = "Graph title";

            // default legend properties
            _showLegend = false;
            _legendTitle = "Key";
            _legendTitle2 = "Key2";
            _legendKey = new List<string>();
            _legendKey2 = new List<string>();

            _xTitle = "x-axis title";
            _yTitle = "y-axis title";

            // default axis values
            _xLower = 0.0f;
            _xUpper = 1.0f;
            _yLower = 0.0f;
            _yUpper = 1.0f;

            // default axis values
            _nTicksX = 2;
            _nTicksY = 2;

            _showGrid = false;
        }

        /// <summary>
        /// This function is used to draw the graph on the panel. It takes as arguments all the graph data
        /// that has either been defaulted to default values in the constructor, set by the client code, or
        /// determined in an analysis call.
        /// The code takes the graph data and scales it to size of the panel so it is properly laid out.
        /// </summary>
        /// <param name="e">Paint event arguments from the client that triggers when the panel needs to be redrawn
        /// (e.g. when it is dirty)</param>
        public void DrawGraph(PaintEventArgs e)
        {
            // This bit of code is to scale all the font to the size of the panel
            int minDimension = Math.Min(this.Size.Height, this.Size.Width);
            // Font sizes grow only once the smaller panel side passes 250 px. For example, a 380
            // px side gives (380-250)/65 = 2, so the title is 8, axis 10, legend title 12 and
            // legend 8. At 250 px or less every size stays at its base value.
            float FontScaleTitle = 6.0f + (float)Math.Max((minDimension - 250) / 65.0, 0.0);
            float FontScaleAxis = 8.0f + (float)Math.Max((minDimension - 250) / 65.0, 0.0);
            float FontScaleLegendTitle = 10.0f + (float)Math.Max((minDimension - 250) / 65.0, 0.0);
            float FontScaleLegend = 6.0f + (float)Math.Max((minDimension - 250) / 65.0, 0.0);
            // Pen width grows more slowly than the fonts. At 380 px it is 1 + 130/500 = 1.26.
            float PenScale = 1.0f + (float)Math.Max((minDimension - 250) / 500.0, 0.0);
            // Marker half-size in pixels. At 380 px it is 4 + 130/125 = 5.04, and at 250 px or
            // less it is 4.
            float PointScale = 4.0f + (float)Math.Max((minDimension - 250) / 125.0, 0.0);

            // Everything is drawn onto an off-screen bitmap the size of the panel, then copied to
            // the screen in one call at the end.
            Bitmap bmp = new Bitmap(this.Width, this.Height, e.Graphics);
            Graphics g = Graphics.FromImage(bmp);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.Clear(this.BackColor);

            Pen blackPen = new Pen(Color.Black);
            SolidBrush blackBrush = new SolidBrush(Color.Black);
            Pen pen = new Pen(Color.Black, PenScale);

            //
            //calculate scaling factors for x, y
            //
            float GraphSpacingX = 30.0f + this.Size.Width / 15.0f;
            // A 500 px high panel gives 30 + 500/25 = 50 px above and below the plot.
            float GraphSpacingY = 30.0f + this.Size.Height / 25.0f;
            // Width kept for the legend. A 600 px wide panel gives 40 + 24 = 64 px.
            float LegendSpacing = 40.0f + this.Size.Width / 25.0f;
            // clientWidth holds the panel height and is used for every vertical position.
            // clientHeight holds the horizontal extent. Every later formula relies on this
            // pairing, so keep it consistent if either is changed.
            float clientWidth = this.Size.Height;
            float clientHeight;
            if (_showLegend)
            {
                // With a legend shown, the plot area's horizontal extent shrinks by the legend
                // spacing less 20 px, which frees room on the right.
                clientHeight = this.Size.Width - (LegendSpacing - 20.0f);
            }
            else
            {
                clientHeight = this.Size.Width;
            }

            // Only a reversed range is rejected. The check runs before the scale factor is
            // computed from the difference.
            if (_xUpper - _xLower < 0)
            {
                throw new ApplicationException("GraphPanel::DrawGraph - Value for XUpper may not be less than XLower");
            }
            // Pixels per x data unit across the width between the two side margins.
            float xScaleFactor = (clientHeight - 2.0f * GraphSpacingX) / (_xUpper - _xLower);

            if (_yUpper - _yLower < 0)
            {
                throw new ApplicationException("GraphPanel::DrawGraph - Value for YUpper may not be less than YLower");
            }
            // Pixels per y data unit across the height between the top and bottom margins.
            float yScaleFactor = (clientWidth - 2.0f * GraphSpacingY) / (_yUpper - _yLower);

            //
            //draw line plots
            //

            List<List<List<PointF>>> pointDatablock = new List<List<List<PointF>>>();

            if (_dataSets.Count > 0)
            {
                // create scaled points for plotting
                for (int i = 0; i < _dataSets.Count; i++)
                {
                    List<List<PointF>> datablock = _dataSets[i];

                    List<List<PointF>> pointDataset = new List<List<PointF>>();
                    for (int j = 0; j < datablock.Count; j++)
                    {
                        List<PointF> point = new List<PointF>();
                        List<PointF> data = datablock[j];

                        for (int k = 0; k < data.Count; k++)
                        {
                            // Data are mapped to pixels as margin + scale * (value - lower). The y
                            // result is subtracted from the vertical extent because screen y grows
                            // downward, so larger values appear higher. For example, with lower 0,
                            // scale 100 and margins 70/50 on a 500 px height, point (1, 1) lands
                            // at (170, 350).
                            point.Add(new PointF(GraphSpacingX + xScaleFactor * (data[k].X - _xLower),
                                clientWidth - (GraphSpacingY + yScaleFactor * (data[k].Y - _yLower))));
                        }
                        pointDataset.Add(point);
                    }
                    pointDatablock.Add(pointDataset);
                }

                // plot the data in the block
                for (int i = 0; i < pointDatablock.Count; i++)
                {
                    List<List<PointF>> datablock = pointDatablock[i];

                    // plot the data in the block
                    for (int j = 0; j < datablock.Count; j++)
                    {
                        List<PointF> point = datablock[j];
                        // DrawCurve needs at least two points, so shorter lines are skipped rather
                        // than drawn.
                        if (point.Count > 1) //check that there are at least two points to plot. Creates an error otherwise.
                        {
                            // Colour is chosen by line index j within a dataset, and the dash
                            // pattern by dataset index i. A line therefore keeps its colour across
                            // datasets while the dash tells datasets apart. There are 20 colours
                            // and 6 dash patterns.
                            pen.Dispose();
                            pen = new Pen(_penColors[j % _penColors.Count], PenScale);
                            pen.DashPattern = _dashPatterns[i % _dashPatterns.Count];
                            pen.DashStyle = DashStyle.Custom;
                            // DrawCurve draws a smoothed spline through the points, not straight
                            // segments.
                            g.DrawCurve(pen, point.ToArray());
                        }
                    }
                }
            }

            //
            //draw scatter plots
            //
            if (_dataPoints.Count > 0)
            {
                for (int i = 0; i < _dataPoints.Count; i++)
                {
                    // Scatter points use the same data-to-pixel mapping as the line plots, so both
                    // share one set of axes.
                    PointF point = new PointF(GraphSpacingX + xScaleFactor * (_dataPoints[i].Point.X - _xLower),
                                              clientWidth - (GraphSpacingY + yScaleFactor * (_dataPoints[i].Point.Y - _yLower)));

                    // White means no highlight. Any other colour is drawn as a filled disc with
                    // radius PointScale behind the marker.
                    if (_dataPoints[i].Highlight != Color.White)
                    {
                        SolidBrush hlBrush = new SolidBrush(_dataPoints[i].Highlight);
                        g.FillPie(hlBrush, point.X - PointScale, point.Y - PointScale, 2.0f * PointScale, 2.0f * PointScale, 0.0f, 360.0f);
                        hlBrush.Dispose();
                    }

                    switch (_dataPoints[i].Style)
                    {
                        case (GraphPoint.PointStyles.Square):
                            // The marker is a PointScale-sized square centred on the point. Its
                            // half-size is half the halo radius, so a halo stays visible around
                            // it.
                            g.DrawRectangle(blackPen, point.X - 0.5f * PointScale, point.Y - 0.5f * PointScale, PointScale, PointScale);
                            break;
                        case (GraphPoint.PointStyles.FilledSquare):
                            g.FillRectangle(blackBrush, point.X - 0.5f * PointScale, point.Y - 0.5f * PointScale, PointScale, PointScale);
                            break;
                        case (GraphPoint.PointStyles.Cross):
                            g.DrawLine(blackPen, point.X - 0.5f * PointScale, point.Y - 0.5f * PointScale, point.X + 0.5f * PointScale, point.Y + 0.5f * PointScale);
                            g.DrawLine(blackPen, point.X - 0.5f * PointScale, point.Y + 0.5f * PointScale, point.X + 0.5f * PointScale, point.Y - 0.5f * PointScale);
                            break;
                        case (GraphPoint.PointStyles.Circle):
                            g.DrawEllipse(blackPen, point.X - 0.5f * PointScale, point.Y - 0.5f * PointScale, PointScale, PointScale);
                            break;
                        default:
                            // Any style value outside the enum members aborts the whole
                            // paint.
                            throw new ApplicationException("GraphPanel: Unrecognised point style for plotting");
                    }

                    // create a region around the data point, and only if the mouse is located within this
                    // does the data label get plotted
                    RectangleF dpRegion = new RectangleF(point.X - 5, point.Y - 5, 10, 10);

                    // A label is drawn only while the last mouse position lies inside the hover
                    // box. An empty (non-null) label still passes this check.
                    if ((_dataPoints[i].Label.Text != null) && (dpRegion.Contains(_lastpoint)))
                    {
                        g.DrawString(_dataPoints[i].Label.Text, new System.Drawing.Font("Microsoft Sans Serif", FontScaleTitle), new SolidBrush(_dataPoints[i].Label.TextColor), point);
                    }
                }
            }

            //
            // draw x and y axis lines, ticks, grid (both on graph and on axes) 
            //

            // create axis lines
            System.Drawing.PointF axis_origin = new System.Drawing.PointF(GraphSpacingX, clientWidth - GraphSpacingY);
            // End of the x axis, i.e. the pixel position of XUpper.
            System.Drawing.PointF xAxis = new System.Drawing.PointF(GraphSpacingX + xScaleFactor * (_xUpper - _xLower), clientWidth - GraphSpacingY);
            // Top of the y axis, i.e. the pixel position of YUpper.
            System.Drawing.PointF yAxis = new System.Drawing.PointF(GraphSpacingX, clientWidth - (GraphSpacingY + yScaleFactor * (_yUpper - _yLower)));

            // plot the axis lines
            g.DrawLine(blackPen, axis_origin, xAxis);
            g.DrawLine(blackPen, axis_origin, yAxis);

            // create axis ticks
            Font axes_font = new System.Drawing.Font("Microsoft Sans Serif", FontScaleTitle);
            SolidBrush axes_brush = new SolidBrush(Color.Black);
            StringFormat axes_format = new StringFormat();
            axes_format.Alignment = StringAlignment.Center;
            axes_format.LineAlignment = StringAlignment.Near;

            // Ticks are spaced evenly with both ends included. Three ticks on 0..1 are placed at
            // 0, 0.5 and 1.
            for (int i = 0; i < _nTicksX; i++)
            {
                System.Drawing.PointF[] xAxisTicks = new PointF[2];
                xAxisTicks[0] = new PointF(GraphSpacingX + xScaleFactor * (_xUpper - _xLower) * i / (_nTicksX - 1), clientWidth - GraphSpacingY);
                xAxisTicks[1] = new PointF(GraphSpacingX + xScaleFactor * (_xUpper - _xLower) * i / (_nTicksX - 1), clientWidth - GraphSpacingY + 5);
                g.DrawLine(blackPen, xAxisTicks[0], xAxisTicks[1]);
                float label_value = _xLower + (float)i * (_xUpper - _xLower) / (_nTicksX - 1);
                PointF textLocation = new PointF(xAxisTicks[1].X, xAxisTicks[1].Y);
                // The number format comes from the full axis range, not the tick value, so every
                // label on an axis uses the same precision.
                g.DrawString(String.Format("{0:" + TickFormat((_xUpper - _xLower), 3) + "}", label_value), axes_font, axes_brush, textLocation, axes_format);
            }

            StringFormat axesV_format = new StringFormat();
            axesV_format.Alignment = StringAlignment.Near;
            // Right-to-left layout makes y labels extend leftward from the tick end, away from the
            // plot.
            axesV_format.FormatFlags = StringFormatFlags.DirectionRightToLeft;
            for (int i = 0; i < _nTicksY; i++)
            {
                System.Drawing.PointF[] yAxisTicks = new PointF[2];
                yAxisTicks[0] = new PointF(GraphSpacingX, clientWidth - (GraphSpacingY + yScaleFactor * (_yUpper - _yLower) * i / (_nTicksY - 1)));
                yAxisTicks[1] = new PointF(GraphSpacingX - 5, clientWidth - (GraphSpacingY + yScaleFactor * (_yUpper - _yLower) * i / (_nTicksY - 1)));
                g.DrawLine(blackPen, yAxisTicks[0], yAxisTicks[1]);
                float label_value = _yLower + (float)i * (_yUpper - _yLower) / (_nTicksY - 1);
                // The label is raised by the font size so it sits roughly level with its tick.
                PointF textLocation = new PointF(yAxisTicks[1].X, yAxisTicks[1].Y - axes_font.SizeInPoints);
                g.DrawString(String.Format("{0:" + TickFormat((_yUpper - _yLower), 3) + "}", label_value), axes_font, axes_brush, textLocation, axesV_format);
            }

            // turn on gridding on the graph
            if (_showGrid)
            {
                for (int i = 0; i < _nTicksX; i++)
                {
                    System.Drawing.PointF[] xAxisGrid = new System.Drawing.PointF[2];
                    xAxisGrid[0] = new PointF(GraphSpacingX + xScaleFactor * (_xUpper - _xLower) * i / (_nTicksX - 1), clientWidth - GraphSpacingY);
                    // Vertical grid lines run from the x axis up to the top margin.
                    xAxisGrid[1] = new PointF(GraphSpacingX + xScaleFactor * (_xUpper - _xLower) * i / (_nTicksX - 1), GraphSpacingY);
                    g.DrawLine(blackPen, xAxisGrid[0], xAxisGrid[1]);
                }

                for (int i = 0; i < _nTicksY; i++)
                {
                    System.Drawing.PointF[] yAxisGrid = new PointF[2];
                    yAxisGrid[0] = new PointF(GraphSpacingX, clientWidth - (GraphSpacingY + yScaleFactor * (_yUpper - _yLower) * i / (_nTicksY - 1)));
                    // Horizontal grid lines run from the y axis to the pixel position of XUpper.
                    yAxisGrid[1] = new PointF(GraphSpacingX + xScaleFactor * (_xUpper - _xLower), clientWidth - (GraphSpacingY + yScaleFactor * (_yUpper - _yLower) * i / (_nTicksY - 1)));
                    g.DrawLine(blackPen, yAxisGrid[0], yAxisGrid[1]);
                }
            }

            //
            // now, draw text in the client area
            //    - graph tile (top middle)
            //    - x-axis title (bottom middle)
            //    - y-axis title (left middle)
            //    - legend (right middle)
            // 

            // graph title and axes labels
            Font graphtitle_font = new System.Drawing.Font("Microsoft Sans Serif", FontScaleLegendTitle);
            SolidBrush graphtitle_brush = new SolidBrush(Color.Black);
            StringFormat graphtitle_format = new StringFormat();
            graphtitle_format.Alignment = StringAlignment.Center;
            // The title is centred horizontally over the plot extent, halfway into the top margin.
            PointF graphtitle_location = new PointF(0.5f * clientHeight, 0.5f * GraphSpacingY); // put in middle of highed width
            g.DrawString(_title, graphtitle_font, graphtitle_brush, graphtitle_location, graphtitle_format);

            // x-axis title
            Font xtitle_font = new System.Drawing.Font("Microsoft Sans Serif", FontScaleAxis);
            SolidBrush xtitle_brush = new SolidBrush(Color.Black);
            StringFormat xtitle_format = new StringFormat();
            xtitle_format.Alignment = StringAlignment.Center;
            PointF xtitle_location = new PointF(0.5f * clientHeight, clientWidth - 0.6f * GraphSpacingY); // put in middle of highed width
            g.DrawString(_xTitle, xtitle_font, xtitle_brush, xtitle_location, xtitle_format);

            // y-axis title
            StringFormat ytitle_format = new StringFormat();
            ytitle_format.Alignment = StringAlignment.Center;
            ytitle_format.FormatFlags = StringFormatFlags.DirectionVertical;
            PointF ytitle_location = new PointF(0.2f * GraphSpacingX, 0.5f * clientWidth); // put in middle of highed width
            // The y title reuses the x title font and brush, drawn vertically near the left edge.
            g.DrawString(_yTitle, xtitle_font, xtitle_brush, ytitle_location, ytitle_format);


            // 
            // legend
            //
            if (_showLegend)
            {
                Font legend_font = new System.Drawing.Font("Microsoft Sans Serif", FontScaleLegend);
                SolidBrush legend_brush = new SolidBrush(Color.Black);
                StringFormat legendtitle_format = new StringFormat();
                legendtitle_format.Alignment = StringAlignment.Center;
                // The legend is placed to the right of the plot extent, starting just below the
                // top margin.
                PointF legendtitle_location = new PointF(clientHeight - GraphSpacingX + 10 + 0.5f * LegendSpacing, GraphSpacingY + 10);

                g.DrawString
                    (_legendTitle, legend_font, legend_brush, legendtitle_location, legendtitle_format);

                // plot each of the series
                PointF[] p = new PointF[2];
                // One legend entry is drawn per line in the first dataset. The colour and the
                // LegendKey text are taken at the same index as the line colours.
                for (int i = 0; pointDatablock.Count > 0 && i < pointDatablock[0].Count; i++)
                {
                    // Entries are stacked at twice the legend font size apart.
                    p[0] = new PointF(clientHeight - GraphSpacingX + 20, GraphSpacingY + 20 + (i + 1) * (2.0f * FontScaleLegend));
                    p[1] = new PointF(clientHeight - GraphSpacingX + 30, GraphSpacingY + 20 + (i + 1) * (2.0f * FontScaleLegend));
                    pen.Dispose();
                    pen = new Pen(_penColors[i % _penColors.Count], PenScale);
                    g.DrawLine(pen, p[0], p[1]);

                    // add series title
                    PointF ptitle = new PointF(p[1].X + 5, p[1].Y - 5);
                    g.DrawString(i < _legendKey.Count ? _legendKey[i] : "", legend_font, legend_brush, ptitle);
                }

                // second series
                if (_dataSets.Count > 1)
                {
                    // The second legend, one entry per dataset, is drawn at the top-left of the
                    // plot area. It shows the dash pattern used for each dataset in black.
                    legendtitle_location = new PointF(GraphSpacingX + 10, GraphSpacingY + 10);
                    legendtitle_format.Alignment = StringAlignment.Near;
                    g.DrawString
                        (_legendTitle2, legend_font, legend_brush, legendtitle_location, legendtitle_format);

                    for (int i = 0; i < _dataSets.Count; i++)
                    {
                        p[0] = new PointF(GraphSpacingX + 20, GraphSpacingY + 20 + (i + 1) * (1.5f * FontScaleLegend));
                        p[1] = new PointF(GraphSpacingX + 50, GraphSpacingY + 20 + (i + 1) * (1.5f * FontScaleLegend));
                        pen.Dispose();
                        pen = new Pen(Color.Black, PenScale);
                        // The legend uses shorter dash patterns so the dashes are visible on a
                        // short sample line. Each index matches the same index in _dashPatterns.
                        pen.DashPattern = _legendDashPatterns[i % _legendDashPatterns.Count];
                        g.DrawLine(pen, p[0], p[1]);

                        // add series title
                        PointF ptitle = new PointF(p[1].X + 5, p[1].Y - 5);
                        g.DrawString(_legendKey2[i], legend_font, legend_brush, ptitle);
                    }
                }
                legend_font.Dispose();
                legend_brush.Dispose();
                legendtitle_format.Dispose();
            }

            // This reverses the data-to-pixel mapping so the readout shows data coordinates under
            // the last mouse position. Before any mouse move, (0, 0) maps to points left of and
            // below the axes.
            float cursorX = _xLower + (_lastpoint.X - GraphSpacingX) / xScaleFactor;
            float cursorY = _yLower + (clientWidth - _lastpoint.Y - GraphSpacingY) / yScaleFactor;

            // The readout uses four significant figures, one more than the tick labels.
            g.DrawString(String.Format("({0:" + TickFormat((_xUpper - _xLower), 4) + "}, {1:" + TickFormat((_yUpper - _yLower), 4) + "})", cursorX, cursorY),
                new System.Drawing.Font("Microsoft Sans Serif", FontScaleTitle, FontStyle.Italic), blackBrush, new PointF(clientHeight - GraphSpacingX + 10, clientWidth - 0.6f * GraphSpacingY));

            //
            // draw bitmap to panel client surface
            //
            e.Graphics.DrawImageUnscaled(bmp, 0, 0);

            // cleanup memory
            g.Dispose();
            bmp.Dispose();
            blackPen.Dispose();
            blackBrush.Dispose();
            pen.Dispose();
            axes_font.Dispose();
            axes_brush.Dispose();
            axes_format.Dispose();
            axesV_format.Dispose();
            graphtitle_font.Dispose();
            graphtitle_brush.Dispose();
            graphtitle_format.Dispose();
            xtitle_font.Dispose();
            xtitle_brush.Dispose();
            xtitle_format.Dispose();
            ytitle_format.Dispose();
        }

        /// <summary>A helper method to create a formatted string for a tick label.</summary>
        /// <param name="value">Value of the label</param>
        /// <param name="sigFigs">Number of significant figures to display.</param>
        /// <returns>A formatted string format to use for the tick labelling on the graph.</returns>
        private string TickFormat(double value, int sigFigs)
        {
          // Handle ticks that are a value of zero outside a reasonable range of zero. As zero has no significant
          // figures in floating point math
          if (System.Math.Abs(value) < 0.000001)
          {
            // Near-zero values have no usable logarithm, so exponential notation is used instead.
            return "e3"; // Use exponential notation
          }

          // For example, value 0.5 with 3 figures: ceil(log10 0.5) = 0, giving 3 decimal places
          // and "0.###". Value 250: ceil(2.4) = 3, giving 0 places and "0".
          int DecimalPlaces = sigFigs - (int)Math.Ceiling(Math.Log10(value));

          // Handle values that are greater than the number of sig figs defined
          if (DecimalPlaces <= 0)
          {
              return "0";
          }

            string formatString = "0.";
            for (int i = 0; i < DecimalPlaces; i++)
            {
                // "#" places show digits only when needed, so trailing zeros are dropped. With
                // "0.###", 0.5 shows as "0.5".
                formatString += "#";
            }
            return formatString;
        }

        /// <summary>Intercepts all mouse move events on the GUI so can call paint directly.</summary>
        /// <param name="e">Event arguments for the paint event.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The position is stored before Invalidate so the repaint it triggers uses the new
            // cursor location for hover labels and the readout.
            _lastpoint = new Point(e.X, e.Y);
            Invalidate();
            base.OnMouseMove(e);
        }
    }

    /// <summary>This class is used for plotting points on a graph. Points can be configured to have 
    /// various highlights and styles, and also can be associated with graph labels.</summary>
    public class GraphPoint
    {
        /// <summary>Point to plot.</summary>
        PointF _point;

        /// <summary>Style to plot the point (square, x or filled square).</summary>
        PointStyles _style;

        /// <summary>Highlight colour to represent the data point on the graph.</summary>
        Color _highlight;

        /// <summary>Text label attached to datapoint to represent design point information.</summary>
        DataLabel _label;

        /// <summary>Indicator flag to advise whether the point data is out of date.</summary>
        bool _upToDate;

        /// <summary>Representation of the point. A point is made up of the x and y position. 
        /// Users pass the transformed, real-world values in the point structure. Units and 
        /// scale independence are handled transparently by the underlying graph drawing code.</summary>
        public PointF Point
        {
            get { return _point; }
            set { _point = value; }
        }

        /// <summary>Point style. Which symbol to plot when representing the point on the graph.</summary>
        public PointStyles Style
        {
            get { return _style; }
            set { _style = value; }
        }

        /// <summary>Point highlight. The halo/selection colour around a point on a graph.</summary>
        public Color Highlight
        {
            get { return _highlight; }
            set { _highlight = value; }
        }

        /// <summary>Data label. Metadat text information attached to a point on the graph.</summary>
        public DataLabel Label
        {
            get { return _label; }
            set { _label = value; }
        }

        /// <summary>Indicator flag to determine whether the point displayed on the graph is up to date.</summary>
        public bool UpToDate
        {
            get { return _upToDate; }
            set
            {
                // Only a real change is acted on, so the suffix is added or removed at most once
                // per transition.
                if (_upToDate!=value)
                {
                    _upToDate = value;
                    // Going out of date adds the 13-character suffix ": out of date" and switches
                    // the highlight and text to dark orange.
                    if (!_upToDate)
                    {
                        _highlight = Color.DarkOrange;
                        _label.Text += ": out of date";
                        _label.TextColor = Color.DarkOrange;
                    }
                    else
                    {
                        // White clears the highlight, because the panel skips drawing a halo for
                        // white.
                        _highlight = Color.White;
                        // Coming back up to date removes the last 13 characters, which are the
                        // suffix added above. If the text is changed while out of date, the wrong
                        // characters are removed.
                        _label.Text = _label.Text.Remove(_label.Text.Length - 13);
                        _label.TextColor = Color.Black;
                    }
                }
            }
        }

        /// <summary>A constructor used to intiialise the graph point with a point on the graph.</summary>
        /// <param name="point">Point on the graph.</param>
        public GraphPoint(PointF point)
        {
            _point = point;
            _style = PointStyles.FilledSquare; 
            // Every point gets its own label, so the UpToDate setter can always change the label
            // text.
            _label = new DataLabel();
            _highlight = Color.White;
            _upToDate = true;
        }

        /// <summary>A constructor used to intiialise the graph point with a point on the graph and a designpoint document reference.</summary>
        /// <param name="point">Point on the graph.</param>
        /// <param name="style">Style to plot the point on the graph in (square, cross or filled square).</param>
        /// <param name="label">Text data label for the point.</param>
        /// <param name="highlight">Highlight colour for point.</param>
        public GraphPoint(PointF point, PointStyles style, DataLabel label, Color highlight)
        {
            _point = point;
            _style = style;
            _label = label;
            _highlight = highlight;
            // The label passed in is stored, not copied. Points that share a DataLabel also share
            // its text changes.
            _upToDate = true;
        }

        /// <summary>Point styles for graph. Associated with plotting symbol.</summary>
        public enum PointStyles
        {
            Square,
            FilledSquare,
            Cross,
            Circle
        };
    }

    /// <summary>This class is used to contain text and colour data for a data label that may be
    /// applied to a Graph Point (see GraphPoint).</summary>
    public class DataLabel
    {
        private string _text;
        private Color _textColor;

        /// <summary>Text of data label.</summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>Colour of data label.</summary>
        public Color TextColor
        {
            get { return _textColor; }
            set { _textColor = value; }
        }

        /// <summary>Default constructor. Defaults string to empty string and colour to black.</summary>
        public DataLabel()
        {
            _text = "";
            _textColor = Color.Black;
        }

        /// <summary>Constructor. Allows client to set the text and colour of the datalabel.</summary>
        /// <param name="text">Text to display as the label.</param>
        /// <param name="textColor">Colour of the label.</param>
        public DataLabel(string text, Color textColor)
        {
            _text = text;
            _textColor = textColor;
        }
    }
}
