namespace LSDynaSolverExtension.FEM
{
    using System.Collections.Generic;

    /// <summary>
    /// Base class that represents a curve to be sent to
    /// LSDYNA as a *DEFINE_CURVE_* entity
    /// </summary>
    public abstract class Curve : DatabaseEntity
    {
        /// <summary>
        /// Indexer for the curve
        /// </summary>
        /// <param name="index">Index to get</param>
        /// <returns>The point at the index</returns>
        public CurvePoint this[int index]
        {
            // An out-of-range index never throws. It returns a new default CurvePoint, so a caller
            // cannot tell a missing point from a real one by the returned value alone.
            get
            {
                if(index >= 0 && index < this.Points.Count)
                {
                    return this.Points[index];
                }
                return new CurvePoint();
            }
        }



        /// <summary>
        /// Property that returns the number of points in the curve
        /// </summary>
        public int Count
        {
            // Count is the number of points added so far. It is zero for a new curve, in which
            // case every index returns a default point.
            get { return Points.Count; }
        }

        /// <summary>
        /// List of CurvePoints
        /// </summary>
        protected List<CurvePoint> Points = new List<CurvePoint>();

        /// <summary>
        /// Points are kept in insertion order and duplicates are allowed. No sorting or checking is
        /// done here.
        /// </summary>
        public void AddPoint(CurvePoint point)
        {
            Points.Add(point);
        }

        /// <summary>
        /// This overload builds the point from plain x and y values, for callers that have no
        /// CurvePoint object.
        /// </summary>
        public void AddPoint(double x, double y)
        {
            CurvePoint p = new CurvePoint();
            p.X = x;
            p.Y = y;
            Points.Add(p);
        }
    }
}
