/*
 * Plots data series on a WinForms panel using GDI+. The public properties hold the data and the
 * display settings, and DrawGraph reads them all to render one frame onto the Graphics of a paint
 * event. Each series in DataRanges becomes a smooth curve and each entry of DataPoints a small
 * square marker. Both are mapped from data units into pixels with one shared scale. Axes, ticks,
 * an optional grid, titles and an optional legend are drawn on top, and every GDI+ object is
 * disposed at the end.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
namespace Melmedex.TurboSystem.CCDGUI
{
    class GraphPanel : Panel
    {
        /// <summary>
        /// Each inner list is one curve, drawn in order. Its index picks the pen colour from
        /// penColors and, when the legend is shown, the label from legendKey.
        /// </summary>
        private List<List<PointF>> dataRanges;
        /// <summary>
        /// Standalone points drawn as markers, independent of the curves and not listed in the
        /// legend.
        /// </summary>
        private List<PointF> dataPoints;
        /// <summary>
        /// Indexed in parallel with dataRanges, so it needs at least as many entries as there are
        /// curves.
        /// </summary>
        private List<Color> penColors;
        private string title;
        private bool showLegend;
        private string legendTitle;
        /// <summary>
        /// Legend labels, indexed in parallel with dataRanges; read only when showLegend is true.
        /// </summary>
        private List<string> legendKey;
        private string xTitle;
        private string yTitle;
        /// <summary>
        /// Axis bounds in data units. Upper must differ from lower on each axis, since the pixel
        /// scale divides by their difference.
        /// </summary>
        private float xLower;
        private float xUpper;
        private float yLower;
        private float yUpper;
        /// <summary>
        /// Tick counts include both axis ends, so ticks sit at i/(n-1) of the range. A count below
        /// 2 makes that divisor zero or negative.
        /// </summary>
        private int nTicksX;
        private int nTicksY;
        private bool showGrid;
        public List<List<PointF>> DataRanges { get { return dataRanges; } set { dataRanges = value; } }
        public List<PointF> DataPoints { get { return dataPoints; } set { dataPoints = value; } }
        public List<Color> PenColors { get { return penColors; } set { penColors = value; } }
        public string Title { get { return title; } set { title = value; } }
        public bool ShowLegend { get { return showLegend; } set { showLegend = value; } }
        public string LegendTitle { get { return legendTitle; } set { legendTitle = value; } }
        public List<string> LegendKey { get { return legendKey; } set { legendKey = value; } }
        public string XTitle { get { return xTitle; } set { xTitle = value; } }
        public string YTitle { get { return yTitle; } set { yTitle = value; } }
        public float XLower { get { return xLower; } set { xLower = value; } }
        public float XUpper { get { return xUpper; } set { xUpper = value; } }
        public float YLower { get { return yLower; } set { yLower = value; } }
        public float YUpper { get { return yUpper; } set { yUpper = value; } }
        public int NTicksX { get { return nTicksX; } set { nTicksX = value; } }
        public int NTicksY { get { return nTicksY; } set { nTicksY = value; } }
        public bool ShowGrid { get { return showGrid; } set { showGrid = value; } }
        /// <summary>
        /// Defaults give a unit square from 0 to 1 on both axes, with a single tick at each end and
        /// no legend or grid.
        /// </summary>
        public GraphPanel()
        {
            dataRanges = new List<List<PointF>>();
            dataPoints = new List<PointF>();
            penColors = new List<Color>();
            title = "Graph title";
            showLegend = false;
            legendTitle = "Key";
            legendKey = new List<string>();
            xTitle = "x-axis title";
            yTitle = "y-axis title";
            xLower = 0.0f;
            xUpper = 1.0f;
            yLower = 0.0f;
            yUpper = 1.0f;
            nTicksX = 2;
            nTicksY = 2;
            showGrid = false;
        }
        /// <summary>
        /// Draws in a fixed order: curves, markers, axes, ticks, grid, titles, then legend. Later
        /// items paint over earlier ones. Everything is recomputed from the current properties on
        /// each call.
        /// </summary>
        public void DrawGraph(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen blackpen = new Pen(Color.Black);
            SolidBrush blackbrush = new SolidBrush(Color.Black);
            Pen curvepen = new Pen(Color.Black);
            // graph area boundaries
            float xs = 40.0f;
            float ys = 40.0f;
            float legend_width = 50.0f;
            float width, height, panelHeight, panelWidth;
            panelHeight = this.Size.Height;
            // The legend narrows the plotting width by legend_width minus 20, which is 30 px.
            if (showLegend)
                panelWidth = this.Size.Width - (legend_width - 20.0f);                  
            // reduce the width to accommodate the legend        
            else
                panelWidth = this.Size.Width;
            // width and height are scales in pixels per data unit, not sizes. For example, a 400
            // px wide panel with no legend and x from 0 to 1 gives (400 - 80) / 1 = 320 px per
            // unit.
            width = (panelWidth - 2.0f * xs) / (xUpper - xLower);
            height = (panelHeight - 2.0f * ys) / (yUpper - yLower);
            List<List<PointF>> transformedData = new List<List<PointF>>();
            List<PointF> datum;
            if (dataRanges.Count > 0)
            {
                // transform the data into coordinates for screen display
                for (int i = 0; i < dataRanges.Count; i++)
                {
                    datum = new List<PointF>();
                    List<PointF> data = dataRanges[i];
                    // Only the first statement on the next line is inside this loop.
                    // transformedData.Add runs once per range, after all of its points are
                    // converted. Screen y grows downward, so y is measured up from panelHeight:
                    // the point (xLower, yLower) lands at (40, panelHeight - 40).
                    for (int j = 0; j < data.Count; j++)
                        datum.Add(new PointF(xs + width * (data[j].X - xLower), panelHeight - (ys + height * (data[j].Y - yLower)))); transformedData.Add(datum);
                }
                for (int i = 0; i < transformedData.Count; i++)
                {
                    datum = transformedData[i];
                    // Each curve gets a fresh pen in its own colour, and the previous pen is
                    // disposed before being replaced. The last one is disposed at the end of the
                    // method.
                    curvepen.Dispose();
                    curvepen = new Pen(penColors[i]);
                    g.DrawCurve(curvepen, datum.ToArray());
                }
            }
            if (dataPoints.Count > 0)
            {
                for (int i = 0; i < dataPoints.Count; i++)
                {
                    // Uses the same data-to-pixel mapping as the curves. The 4×4 square is then
                    // offset by 2 px so it is centred on the point.
                    PointF point = new PointF(xs + width * (dataPoints[i].X - xLower), panelHeight - (ys + height * (dataPoints[i].Y - yLower)));
                    g.DrawRectangle(blackpen, point.X - 2.0f, point.Y - 2.0f, 4.0f, 4.0f);
                    g.FillRectangle(blackbrush, point.X - 2.0f, point.Y - 2.0f, 4.0f, 4.0f);
                }
            }
            // draw the axes of the plotting area
            PointF origin = new PointF(xs, panelHeight - ys);
            // xT and yT are the far ends of the axes. Because of how width and height were
            // derived, they land at panelWidth - xs and ys respectively.
            PointF xT = new PointF(xs + width * (xUpper - xLower), panelHeight - ys);
            PointF yT = new PointF(xs, panelHeight - (ys + height * (yUpper - yLower)));
            g.DrawLine(blackpen, origin, xT);
            g.DrawLine(blackpen, origin, yT);
            Font ticklabelfont = new Font("Microsoft Sans Serif", 6);
            SolidBrush tickbrush = new SolidBrush(Color.Black);
            StringFormat ticklabelformat = new StringFormat();
            ticklabelformat.Alignment = StringAlignment.Center;
            for (int i = 0; i < nTicksX; i++)
            {
                PointF[] tickline = new PointF[2];
                // Ticks are spaced evenly in pixels, and each label shows the matching data value
                // to two decimals. With the defaults, labels 0.00 and 1.00 appear at x = xs and x
                // = panelWidth - xs.
                tickline[0] = new PointF(xs + width * (xUpper - xLower) * i / (nTicksX - 1), panelHeight - ys);
                tickline[1] = new PointF(xs + width * (xUpper - xLower) * i / (nTicksX - 1), panelHeight - ys + 5);
                g.DrawLine(blackpen, tickline[0], tickline[1]);
                float tickvalue = xLower + i * (xUpper - xLower) / (nTicksX - 1);
                PointF tickstart = new PointF(tickline[1].X, tickline[1].Y);
                g.DrawString(string.Format("{0:0.00}", tickvalue), ticklabelfont, tickbrush, tickstart, ticklabelformat);
            }
            StringFormat yticklabelformat = new StringFormat();
            yticklabelformat.Alignment = StringAlignment.Near;
            // Right-to-left direction with Near alignment makes each label extend leftward from
            // the tick's end. The label is also raised by the font size so it sits roughly level
            // with the tick.
            yticklabelformat.FormatFlags = StringFormatFlags.DirectionRightToLeft;
            for (int i = 0; i < nTicksY; i++)
            {
                PointF[] tickline = new PointF[2];
                tickline[0] = new PointF(xs, panelHeight - (ys + height * (yUpper - yLower) * i / (nTicksY - 1)));
                tickline[1] = new PointF(xs - 5, panelHeight - (ys + height * (yUpper - yLower) * i / (nTicksY - 1)));
                g.DrawLine(blackpen, tickline[0], tickline[1]);
                float tickvalue = yLower + i * (yUpper - yLower) / (nTicksY - 1);
                PointF tickstart = new PointF(tickline[1].X, tickline[1].Y - ticklabelfont.SizeInPoints);
                g.DrawString(string.Format("{0:0.0}", tickvalue), ticklabelfont, tickbrush, tickstart, yticklabelformat);
            }
            if (showGrid)
            {
                for (int i = 0; i < nTicksX; i++)
                {
                    PointF[] gridline = new PointF[2];
                    gridline[0] = new PointF(xs + width * (xUpper - xLower) * i / (nTicksX - 1), panelHeight - ys);
                    // The top end ys is the same y as the top of the y axis, so grid lines span
                    // exactly the plot area.
                    gridline[1] = new PointF(xs + width * (xUpper - xLower) * i / (nTicksX - 1), ys);
                    g.DrawLine(blackpen, gridline[0], gridline[1]);
                }
                for (int i = 0; i < nTicksY; i++)
                {
                    PointF[] gridline = new PointF[2];
                    gridline[0] = new PointF(xs, panelHeight - (ys + height * (yUpper - yLower) * i / (nTicksY - 1)));
                    gridline[1] = new PointF(xs + width * (xUpper - xLower), panelHeight - (ys + height * (yUpper - yLower) * i / (nTicksY - 1)));
                    g.DrawLine(blackpen, gridline[0], gridline[1]);
                }
            }
            // add title to the graph
            Font titlefont = new Font("Microsoft Sans Serif", 10);
            SolidBrush titlebrush = new SolidBrush(Color.Black);
            StringFormat titleformat = new StringFormat();
            titleformat.Alignment = StringAlignment.Center;
            // The title is centred horizontally over the plotting width and placed a quarter of
            // the margin below the top edge.
            PointF titlePoint = new PointF(0.5f * panelWidth, 0.25f * ys);
            g.DrawString(title, titlefont, titlebrush, titlePoint, titleformat);
            // add title to x-axis
            Font xaxisfont = new Font("Microsoft Sans Serif", 8);
            SolidBrush xaxisbrush = new SolidBrush(Color.Black);
            StringFormat xaxisformat = new StringFormat();
            xaxisformat.Alignment = StringAlignment.Center;
            PointF xaxisPoint = new PointF(0.5f * panelWidth, panelHeight - 0.6f * ys);
            g.DrawString(xTitle, xaxisfont, xaxisbrush, xaxisPoint, xaxisformat);
            // add title to y-axis
            StringFormat yaxisformat = new StringFormat();
            yaxisformat.Alignment = StringAlignment.Center;
            yaxisformat.FormatFlags = StringFormatFlags.DirectionVertical;
            // The y-axis title is written vertically near the left edge, centred on the panel
            // height, reusing the x-axis font and brush.
            PointF yaxisPoint = new PointF(0.2f * xs, 0.5f * panelHeight);
            g.DrawString(yTitle, xaxisfont, xaxisbrush, yaxisPoint, yaxisformat);
            if (showLegend)
            {
                // add key to curves
                Font keyfont = new Font("Microsoft Sans Serif", 6);
                SolidBrush keybrush = new SolidBrush(Color.Black);
                StringFormat keyformat = new StringFormat();
                keyformat.Alignment = StringAlignment.Center;
                // The legend box starts 10 px right of the plot area's right edge. With a 400 px
                // panel, panelWidth is 370, so the box runs from 340 to 390 and stays inside the
                // panel.
                PointF keytitlePoint = new PointF(panelWidth - xs + 10 + 0.5f * legend_width, ys + 10);
                g.DrawString(legendTitle, keyfont, keybrush, keytitlePoint, keyformat);
                PointF[] keyLine = new PointF[2];
                // Loops over the curves that were actually drawn, so there are no entries when
                // dataRanges is empty. Each entry is a 10 px colour sample followed by its label,
                // with entries 15 px apart.
                for (int i = 0; i < transformedData.Count; i++)
                {
                    keyLine[0] = new PointF(panelWidth - xs + 20, ys + 20 + (i + 1) * 15);
                    keyLine[1] = new PointF(panelWidth - xs + 30, ys + 20 + (i + 1) * 15);
                    curvepen.Dispose();
                    curvepen = new Pen(penColors[i]);
                    g.DrawLine(curvepen, keyLine[0], keyLine[1]);
                    PointF keyPoint = new PointF(keyLine[1].X + 5, keyLine[1].Y - 5);
                    g.DrawString(legendKey[i], keyfont, keybrush, keyPoint);
                }
                // The box is 40 px plus 15 px per entry, enough to enclose the title and every
                // sample line.
                float keybgheight = 40 + transformedData.Count * 15;
                g.DrawRectangle(blackpen, panelWidth - xs + 10, ys, legend_width, keybgheight);
                keyfont.Dispose();
                keybrush.Dispose();
                keyformat.Dispose();
            }
            // All pens, brushes, fonts and formats created in this call are released here. The
            // legend's own objects were already released inside its branch.
            blackpen.Dispose();
            blackbrush.Dispose();
            curvepen.Dispose();
            ticklabelfont.Dispose();
            tickbrush.Dispose();
            ticklabelformat.Dispose();
            yticklabelformat.Dispose();
            titlefont.Dispose();
            titlebrush.Dispose();
            titleformat.Dispose();
            xaxisfont.Dispose();
            xaxisbrush.Dispose();
            xaxisformat.Dispose();
            yaxisformat.Dispose();
        }
    }
}
