namespace Melmedex.ACT.Core.Math
{
    /// <summary>
    /// Structure for manipulating Point in 3DSpace with double precision.
    /// </summary>
    public struct Point3D
    {
        /// <summary>
        /// Mutable value type: setting X, Y or Z on a copy leaves the source point unchanged.
        /// </summary>
        private double _x;
        private double _y;
        private double _z;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="x">Coordinate along X-axis</param>
        /// <param name="y">Coordinate along Y-axis</param>
        /// <param name="z">Coordinate along Z-axis</param>
        public Point3D(double x, double y, double z)
        {
            _x = x;
            _y = y;
            _z = z;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="point">Point to copy</param>
        public Point3D(Point3D point) : this(point.X, point.Y, point.Z)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xyz">array of [x,y,z] coordinates</param>
        public Point3D(double[] xyz) : this(xyz[0], xyz[1], xyz[2])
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

        /// <summary>
        /// Z Coordinate
        /// </summary>
        public double Z { get { return _z; } set { _z = value; } }
    }

}
