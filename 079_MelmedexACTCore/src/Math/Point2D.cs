namespace Melmedex.ACT.Core.Math
{
    /// <summary>
    /// Structure for manipulating Point in 2DSpace with double precision.
    /// </summary>
    public struct Point2D
    {
        /// <summary>
        /// Fields are mutable through X and Y; as a struct, assigning a point copies it, so
        /// changing the copy does not change the original.
        /// </summary>
        private double _x;
        private double _y;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="x">Coordinate along X-axis</param>
        /// <param name="y">Coordinate along Y-axis</param>
        public Point2D(double x, double y)
        {
            _x = x;
            _y = y;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="point">Point to copy</param>
        public Point2D(Point2D point) : this(point.X, point.Y)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xyz">array of [x,y] coordinates</param>
        public Point2D(double[] xyz) : this(xyz[0], xyz[1])
        {
        }

        /// <summary>
        /// X coordinate
        /// </summary>
        public double X { get { return _x; } set { _x = value; } }

        /// <summary>
        /// Y Coordinate
        /// </summary>
        public double Y { get { return _y; } set { _y = value; } }
    }
}
