/*
 * Renders a small line chart of one or more data series into an image. Sparkline.Draw pulls
 * limits, targets and curves from an ISparklineDataProvider, fits them into Width by Height pixels
 * and flips y for bitmap rows. It colours each segment as feasible or unfeasible against the
 * limits, then draws limit and target lines across the full width. SparklineImageDrawer is one
 * ISparklineDrawer: CreateImage starts a fresh image, DrawLine paints with a pen chosen by line
 * style, and CloseImage ends painting and hands back the image, which the drawer keeps owning.
 * SparklineCurve carries a style, a constant-value flag and the points of one series.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.ParameterManager;
using Melmedex.Utilities;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.DesignXplorer.DataModel;
using Color = Melmedex.UI.Toolkit.Drawing.Color;

namespace Melmedex.DesignXplorer.GUI
{
    public class SparklineImageDrawer : ISparklineDrawer, IDisposable
    {
        /// <summary>
        /// These pens are shared by all drawers. Each line style passed to DrawLine needs an entry
        /// here, because DrawLine indexes the dictionary and an unknown style throws
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<SparklineLineStyles, Pen> StylePens =
            new Dictionary<SparklineLineStyles, Pen>(7)
            {
                { SparklineLineStyles.History,
                    new Pen(ChartColors.DarkGray) { DashStyle = DashStyle.Dash, Width = 1.0f } },

                { SparklineLineStyles.Target,
                    new Pen(ChartColors.TargetColor) { DashStyle = DashStyle.Dot, Width = 2.0f } },

                { SparklineLineStyles.Limit,
                    new Pen(ChartColors.ConstraintColor) { DashStyle = DashStyle.Dot, Width = 2.0f } },

                { SparklineLineStyles.Feasible,
                    new Pen(ChartColors.FeasibleColor) { DashStyle = DashStyle.Dash, Width = 1.0f } },

                { SparklineLineStyles.Unfeasible,
                    new Pen(ChartColors.UnfeasibleColor) { DashStyle = DashStyle.Dash, Width = 1.0f } },

                { SparklineLineStyles.LeftExpression,
                    new Pen(ChartColors.LeftExpressionColor) { DashStyle = DashStyle.Dash, Width = 1.0f } },

                { SparklineLineStyles.RightExpression,
                    new Pen(ChartColors.RightExpressionColor) { DashStyle = DashStyle.Dash, Width = 1.0f } }
            };

        private UI.Toolkit.Drawing.Graphics _painter;
        private Image _image;
        private bool _isDisposed;

        public void CreateImage(int width, int height, int curveCount)
        {
            UI.Toolkit.Drawing.Size size = new UI.Toolkit.Drawing.Size(width, height);

            // The previous image is disposed here, so an image returned by an earlier CloseImage
            // must not be used after the next CreateImage on the same drawer.
            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }

            _image = new Image(size);
            _painter = UI.Toolkit.Drawing.Graphics.FromImage(_image);
            _painter.Antialiasing = true;

            // Every image starts filled with light grey, so a sparkline with nothing to draw still
            // shows a background.
            using (SolidBrush bgBrush = new SolidBrush(new Color(240, 240, 240)))
            {
                _painter.FillRectangle(bgBrush, 0, 0, width, height);
            }
        }

        public void StartCurve()
        {
        }

        public void DrawLine(SparklineLineStyles lineStyle, float x0, float y0, float x1, float y1)
        {
            // Lines are painted only between CreateImage and CloseImage; outside that window the
            // call is ignored.
            if (_painter != null)
            {
                _painter.DrawLine(StylePens[lineStyle], x0, y0, x1, y1);
            }
        }

        public void EndCurve()
        {
        }

        public object CloseImage()
        {
            // Disposing the painter ends drawing but keeps the image, which the drawer still
            // references until the next CreateImage or Dispose releases it.
            if (_painter != null)
            {
                _painter.Dispose();
                _painter = null;
            }

            return _image;
        }

        public void Dispose()
        {
            // The flag makes repeated calls harmless. Disposing also releases the last image
            // handed out by CloseImage.
            if (_isDisposed)
                return;

            if (_painter != null)
            {
                _painter.Dispose();
                _painter = null;
            }

            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }

            _isDisposed = true;
        }
    }

    public class SparklineCurve
    {
        public SparklineCurve()
        {
            Style = SparklineLineStyles.History;
        }
        
        public SparklineCurve(SparklineLineStyles style)
        {
            Style = style;
        }

        /// <summary>
        /// Copies the style and flag but not Points; Draw relies on this to fill the copy with its
        /// own pixel coordinates.
        /// </summary>
        public SparklineCurve(SparklineCurve copyFrom)
        {
            Style = copyFrom.Style;
            ConstantValue = copyFrom.ConstantValue;
        }

        public SparklineLineStyles Style { get; set; }

        /// <summary>
        /// When true, a curve with a single point is drawn as a horizontal line across the whole
        /// image instead of a dot.
        /// </summary>
        public bool ConstantValue { get; set; }

        public List<Pair<float, float>> Points { get; set; }

        public int Count
        {
            get
            {
                // Null Points counts as zero points.
                if (Points != null)
                    return Points.Count;
                else
                    return 0;
            }
        }
    }

    /// <summary>
    /// Holds the result of the last Draw in Image. DataProvider must be set before Draw, which
    /// reads its Limits, Targets and Curves without a null check.
    /// </summary>
    public class Sparkline : IDisposable
    {
        private readonly ISparklineDrawer _drawer;

        private object _image;

        private Dictionary<SparklineLimitTypes, float> _transformedLimits;
        private IList<float> _transformedTargets;

        public Sparkline(ISparklineDataProvider provider, ISparklineDrawer drawer)
        {
            DataProvider = provider;
            _drawer = drawer;
            // The defaults give a 96 by 24 image with one blank pixel row at the top and bottom.
            Width = 96;
            Height = 24;
            TopBottomMargin = 1;
        }

        public string UniqueIdentifier
        {
            get
            {
                // Without a provider the identifier is the empty string.
                if (DataProvider != null)
                    return DataProvider.Identifier;
                else
                    return string.Empty;
            }
        }

        public ISparklineDataProvider DataProvider { get; private set; }

        public object Image
        {
            get
            {
                return _image;
            }
        }

        public int Width { get; set; }

        public int Height { get; set; }

        // how many free pixels (blank pixels) we want on top and bottom of the sparkline img
        // We want all pixels of the curve (other than Limits/Targets) to fit within the Sparkline img
        public int TopBottomMargin { get; set; }

        public object Draw()
        {
            // With no drawer there is nothing to render into, so null is returned and Image keeps
            // its previous value.
            if (_drawer == null)
                return null;

            // These are reset on every call so values from a previous Draw never carry over. The
            // empty check before drawing then also works when the provider has no limits or
            // targets.
            _transformedLimits = new Dictionary<SparklineLimitTypes, float>();
            _transformedTargets = new List<float>();

            // Figure out the max/min values that we'll need to map the points on screen
            bool hasTransformedTargets = false;
            bool hasTransformedLimits = false;

            // The y range starts inverted and is widened by every limit, target and finite curve
            // value, so limit and target lines always fall inside the image.
            float minY = float.MaxValue;
            float maxY = float.MinValue;

            // Add in the Limits
            if (DataProvider.Limits != null)
            {
                foreach (KeyValuePair<SparklineLimitTypes, float> limit in DataProvider.Limits)
                {
                    minY = limit.Value < minY ? limit.Value : minY;
                    maxY = limit.Value > maxY ? limit.Value : maxY;
                    hasTransformedLimits = true;
                }
            }

            // And the Targets
            if (DataProvider.Targets != null)
            {
                foreach (float target in DataProvider.Targets)
                {
                    minY = target < minY ? target : minY;
                    maxY = target > maxY ? target : maxY;
                    hasTransformedTargets = true;
                }
            }

            // Two or more curves cannot be combined with limits or targets; the exception is
            // thrown before the drawer is touched.
            if (DataProvider.CurveCount >= 2)
            {
                if (hasTransformedLimits || hasTransformedTargets)
                {
                    throw new Exception("Multiple curves + targets and/or limits is not supported yet");
                }
            }

            float minX = float.MaxValue;
            float maxX = float.MinValue;

            // Curves is enumerated separately for the ranges, the point counts and the conversion.
            // A provider that builds its curve inside its iterator, as
            // OptimizationCriterionSparklineAdapter does, rebuilds it on each pass.
            foreach (var curve in DataProvider.Curves)
            {
                var points = curve.Points;

                foreach (Pair<float, float> p in points)
                {
                    // x is taken from every point, including those whose y is skipped, so the x
                    // range spans the whole series.
                    float x = p.First;

                    minX = x < minX ? x : minX;
                    maxX = x > maxX ? x : maxX;

                    float y = p.Second;

                    if (float.IsInfinity(y) || float.IsNaN(y))
                        continue;

                    minY = y < minY ? y : minY;
                    maxY = y > maxY ? y : maxY;
                }
            }

            // Completely flat data ?
            if (maxY.Equals(minY))
            {
                // A zero-height range would make yScale divide by zero, so it is widened. A flat 0
                // becomes -1 to 1, a flat 10 becomes 9 to 11, and a flat -10 becomes -11 to -9, so
                // the bounds stay in the right order for negative values too.
                if (maxY.Equals(0))
                {
                    maxY = 1;
                    minY = -1;
                }
                else if (maxY < 0)
                {
                    maxY *= 0.9f;
                    minY *= 1.1f;
                }
                else
                {
                    maxY *= 1.1f;
                    minY *= 0.9f;
                }
            }

            // Figure out the max number of points we need to scale X across the width
            bool hasTimeHistory = false;

            int maxNumPts = 0;

            foreach (var curve in DataProvider.Curves)
            {
                // Only a curve with more than one point counts as a time history; otherwise xScale
                // stays 1, so a single point is not divided by a zero x range.
                maxNumPts = Math.Max(maxNumPts, curve.Count);

                if (curve.Count > 1)
                    hasTimeHistory = true;
            }

            // Convert the data to pixel positions
            float yScale = (this.Height - (TopBottomMargin * 2)) / (maxY - minY);

            // These are pixels per unit. With Height 24, margin 1 and y from 0 to 11, yScale is 22
            // / 11 = 2. With five points at x 0 to 4 and Width 96, xScale is 96 / 4 = 24, so the
            // last point lands at x 96.
            float xScale = hasTimeHistory ? this.Width / (maxX - minX) : 1;

            // Convert unit points to device (pixel) points
            List<SparklineCurve> xformedCurves = new List<SparklineCurve>(DataProvider.CurveCount);

            // Curves are converted only when every x is non-negative; otherwise xformedCurves
            // stays empty and only limits and targets are drawn.
            if (DataProvider.CurveCount > 0 && minX >= 0)
            {
                foreach (var curve in DataProvider.Curves)
                {
                    SparklineCurve xformedCurve = new SparklineCurve(curve);

                    var points = curve.Points;
                    List<Pair<float, float>> xformedPoints = new List<Pair<float, float>>(points.Count);

                    for (int i = 0; i < points.Count; i++)
                    {
                        float y = points[i].Second;

                        // Points with infinite or NaN y are dropped, so their neighbours are
                        // joined by a single straight segment.
                        if (float.IsInfinity(y) || float.IsNaN(y))
                            continue;

                        float xVal = xScale * (points[i].First - minX);

                        // Pixel rows grow downward, so the value is flipped: with Height 24,
                        // margin 1 and range 0 to 11, y = 0 maps to row 23 and y = 11 to row 1.
                        float yVal = yScale * (y - minY);
                        // Invert for bitmaps
                        yVal = Height - TopBottomMargin - yVal;

                        xformedPoints.Add(new Pair<float, float>(xVal, yVal));
                    }

                    xformedCurve.Points = xformedPoints;
                    xformedCurves.Add(xformedCurve);
                }
            }

            // Convert Limits
            if (DataProvider.Limits != null)
            {
                _transformedLimits = new Dictionary<SparklineLimitTypes, float>(DataProvider.Limits.Count);

                foreach (var limit in DataProvider.Limits)
                {
                    float yLimitVal = yScale * (limit.Value - minY);

                    yLimitVal = Height - TopBottomMargin - yLimitVal;

                    // Flipping y also flips each inequality, so the keys are swapped. A LessThan
                    // limit, met by values below it, is met by points with a larger pixel y, so it
                    // is stored as GreaterThan, and the reverse holds too. NearThan keeps its key.
                    if (limit.Key.Equals(SparklineLimitTypes.LessThan))
                    {
                        _transformedLimits.Add(SparklineLimitTypes.GreaterThan, yLimitVal);
                    }
                    else if (limit.Key.Equals(SparklineLimitTypes.GreaterThan))
                    {
                        _transformedLimits.Add(SparklineLimitTypes.LessThan, yLimitVal);
                    }
                    else
                    {
                        _transformedLimits.Add(limit.Key, yLimitVal);
                    }
                }
            }

            // Convert Targets
            if (DataProvider.Targets != null)
            {
                _transformedTargets = new List<float>(DataProvider.Targets.Count);

                foreach (float target in DataProvider.Targets)
                {
                    float yVal = yScale * (target - minY);
                    yVal = Height - TopBottomMargin - yVal;

                    _transformedTargets.Add(yVal);
                }
            }

            // Now render the converted points to the image, etc
            _drawer.CreateImage(Width, Height, xformedCurves.Count);

            // Nothing to draw: return the blank image
            if (_transformedLimits.Count == 0 && _transformedTargets.Count == 0 && xformedCurves.Count == 0)
            {
                // With no limits, no targets and no converted curves, the grey image is closed and
                // returned as it is.
                _image = _drawer.CloseImage();
                return _image;
            }

            foreach (SparklineCurve xformedCurve in xformedCurves)
            {
                List<Pair<float, float>> points = xformedCurve.Points;

                if (points == null || points.Count == 0)
                    continue;

                _drawer.StartCurve();

                float ox = points[0].First;
                float oy = points[0].Second;

                // A single point becomes either a full-width line, for constant values, or a
                // zero-length line at the point itself.
                if (points.Count == 1)
                {
                    if (xformedCurve.ConstantValue)
                        _drawer.DrawLine(xformedCurve.Style, 0, oy, Width, oy);
                    else
                        _drawer.DrawLine(xformedCurve.Style, ox, oy, ox, oy);
                }
                else
                {
                    // Filter out 'NearThan' limit: not supported in sparkline
                    var transformedCurrentLimits = _transformedLimits.Where(limit => !(limit.Key == SparklineLimitTypes.NearThan)).ToDictionary(limit => limit.Key, limit => limit.Value);

                    int nbLimits = transformedCurrentLimits.Count;

                    // This is true only when a NearThan limit was removed. If no other limit is
                    // left, the whole curve is then drawn in the Feasible style rather than its
                    // own.
                    bool shouldFallbackToHighLimit = nbLimits != _transformedLimits.Count;

                    for (int i = 1; i < points.Count; i++)
                    {
                        float nx = points[i].First;
                        float ny = points[i].Second;

                        if (nbLimits == 0)
                        {
                            if (shouldFallbackToHighLimit)
                                _drawer.DrawLine(SparklineLineStyles.Feasible, ox, oy, nx, ny);
                            else
                                _drawer.DrawLine(xformedCurve.Style, ox, oy, nx, ny);
                        }
                        else if (nbLimits == 1)
                        {
                            float limitValue = transformedCurrentLimits.First().Value;
                            var limitType = transformedCurrentLimits.First().Key;

                            // A crossing needs the endpoints strictly on opposite sides of the
                            // limit; merely touching the limit is not a crossing.
                            bool isIntersectingLimit = (oy > limitValue && ny < limitValue) || (oy < limitValue && ny > limitValue);

                            if (isIntersectingLimit)
                            {
                                // The crossing x comes from the line through both endpoints,
                                // xLimit = ox + (limit - oy) / slope. From (0, 20) to (10, 10)
                                // with the limit at 15, the slope is -1 and xLimit is 5.
                                double slopeInterceptForm = (ny - oy) / (nx - ox);
                                float xLimit = (float) ((limitValue - oy + slopeInterceptForm * ox) / slopeInterceptForm);
                                // Feasibility is judged at the start point, and the part after the
                                // crossing gets the opposite style.
                                bool isFeasible = (limitType == SparklineLimitTypes.LessThan && oy <= limitValue) ||
                                    (limitType == SparklineLimitTypes.GreaterThan && oy >= limitValue);

                                _drawer.DrawLine((isFeasible ? SparklineLineStyles.Feasible : SparklineLineStyles.Unfeasible), ox, oy, xLimit, limitValue);
                                _drawer.DrawLine((!isFeasible ? SparklineLineStyles.Feasible : SparklineLineStyles.Unfeasible), xLimit, limitValue, nx, ny);
                            }
                            else
                            {
                                // No intersection: check the segment to its end point
                                float yToCheck = oy != limitValue ? oy : ny;
                                // A start point lying exactly on the limit does not decide, so the
                                // end point does. With a GreaterThan limit at row 15, a segment
                                // from row 15 to row 18 is feasible.
                                bool isFeasible = (limitType == SparklineLimitTypes.LessThan && yToCheck <= limitValue) ||
                                (limitType == SparklineLimitTypes.GreaterThan && yToCheck >= limitValue);

                                _drawer.DrawLine((isFeasible ? SparklineLineStyles.Feasible : SparklineLineStyles.Unfeasible), ox, oy, nx, ny);
                            }
                        }
                        else if (nbLimits == 2)
                        {
                            // Two limits must be exactly LessThan and GreaterThan, as the
                            // InsideBounds case of the adapter produces; any other pair makes
                            // these lookups throw. lowLimit is the pixel row of the lower data
                            // bound and so the larger number. Feasible rows lie between highLimit
                            // and lowLimit, inclusive.
                            float lowLimit = transformedCurrentLimits[SparklineLimitTypes.LessThan];
                            float highLimit = transformedCurrentLimits[SparklineLimitTypes.GreaterThan];

                            bool isIntersectingLowLimit = (oy > lowLimit && ny < lowLimit) || (oy < lowLimit && ny > lowLimit);
                            bool isIntersectingHighLimit = (oy > highLimit && ny < highLimit) || (oy < highLimit && ny > highLimit);

                            // Crossing both limits means the segment passes right through the
                            // band. bottomLimit is the limit reached first and topLimit the
                            // second, chosen by direction. With highLimit 5, lowLimit 15 and a
                            // segment from (0, 20) to (10, 0), the slope is -2: unfeasible up to x
                            // 2.5, feasible to x 7.5, then unfeasible.
                            if (isIntersectingLowLimit && isIntersectingHighLimit)
                            {
                                double slopeInterceptForm = (ny - oy) / (nx - ox);
                                float bottomLimit;
                                float topLimit;
                                if (slopeInterceptForm < 0)
                                {
                                    // Consider negative slopes as going from high limit to low limit
                                    // Avoids drawing an infeasible portion where the segment does not cross the limits
                                    bottomLimit = lowLimit;
                                    topLimit = highLimit;
                                }
                                else
                                {
                                    // Positive slopes or Nil slopes are the reverse order
                                    bottomLimit = highLimit;
                                    topLimit = lowLimit;
                                }
                                float xBottomLimit = (float) ((bottomLimit - oy + slopeInterceptForm * ox) / slopeInterceptForm);
                                float xTopLimit = (float) ((topLimit - oy + slopeInterceptForm * ox) / slopeInterceptForm);

                                _drawer.DrawLine(SparklineLineStyles.Unfeasible, ox, oy, xBottomLimit, bottomLimit);
                                _drawer.DrawLine(SparklineLineStyles.Feasible, xBottomLimit, bottomLimit, xTopLimit, topLimit);
                                _drawer.DrawLine(SparklineLineStyles.Unfeasible, xTopLimit, topLimit, nx, ny);
                            }
                            else if (isIntersectingLowLimit || isIntersectingHighLimit)
                            {
                                // With one limit crossed, the start point's place inside or
                                // outside the band decides the first part, and the rest gets the
                                // opposite style.
                                bool isFeasible = oy <= lowLimit && oy >= highLimit;

                                double slopeInterceptForm = (ny - oy) / (nx - ox);
                                float intersectingLimit = isIntersectingLowLimit ? lowLimit : highLimit;

                                float xLimit = (float) ((intersectingLimit - oy + slopeInterceptForm * ox) / slopeInterceptForm);

                                _drawer.DrawLine((isFeasible ? SparklineLineStyles.Feasible : SparklineLineStyles.Unfeasible), ox, oy, xLimit, intersectingLimit);
                                _drawer.DrawLine((!isFeasible ? SparklineLineStyles.Feasible : SparklineLineStyles.Unfeasible), xLimit, intersectingLimit, nx, ny);
                            }
                            else
                            {
                                // No intersection between any limits: either the segment is feasible or unfeasible
                                bool isFeasible = oy >= highLimit && oy <= lowLimit && ny >= highLimit && ny <= lowLimit;

                                // The whole segment is feasible only if both ends lie in the band,
                                // edges included.
                                _drawer.DrawLine((isFeasible ? SparklineLineStyles.Feasible : SparklineLineStyles.Unfeasible), ox, oy, nx, ny);
                            }
                        }

                        // The end point becomes the start of the next segment, so the segments
                        // join without gaps.
                        ox = nx;
                        oy = ny;
                    }
                }

                _drawer.EndCurve();
            }
            
            // Draw transformed input limits
            foreach (KeyValuePair<SparklineLimitTypes, float> limit in _transformedLimits)
            {
                // Limit and target lines are drawn after the curves so they lie on top, each
                // across the full width. NearThan limits, left out of the colouring, are still
                // drawn here.
                _drawer.DrawLine(SparklineLineStyles.Limit, 0, limit.Value, Width, limit.Value);
            }

            // Draw transformed input targets
            foreach (float target in _transformedTargets)
            {
                _drawer.DrawLine(SparklineLineStyles.Target, 0, (float)target, Width, (float)target);
            }

            // The image is kept in Image as well as returned. With SparklineImageDrawer it stays
            // owned by the drawer, which disposes it on its next CreateImage or Dispose.
            _image = _drawer.CloseImage();

            return _image;
        }

        public void Dispose()
        {
            // Disposing the drawer also releases, for SparklineImageDrawer, the image that Draw
            // returned.
            if (_drawer != null)
                _drawer.Dispose();
        }
    }
}
