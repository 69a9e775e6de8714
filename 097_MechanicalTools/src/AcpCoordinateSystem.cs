/*
 * A Cartesian coordinate system built from an origin, an X direction and a Y direction, all copied
 * into arrays when it is constructed. The Z axis is not stored: it is computed on every read as
 * the cross product of the normalized X and Y directions.
 */
using Melmedex.ACT.Common;
using System.Collections.Generic;
using System.Linq;

namespace MechanicalTools
{
    public class AcpCoordinateSystem: CoordinateSystem
    {
        private double[] _origin;
        private double[] _xAxis;
        private double[] _yAxis;
        
        /// <summary>
        /// ToArray copies each sequence, so later changes to the sources do not affect this system.
        /// The internal id becomes Id.
        /// </summary>
        public AcpCoordinateSystem(IEnumerable<double> origin, IEnumerable<double> dir1, IEnumerable<double> dir2, int internalid):
            base(Melmedex.ACT.Interfaces.Analysis.CoordinateSystemTypeEnum.Cartesian)
        {
            _origin = origin.ToArray();
            _xAxis = dir1.ToArray();
            _yAxis = dir2.ToArray();
            this.Id = internalid;
        }

        public override IEnumerable<double> Origin
        {
            get {
                return _origin;
            }
        }

        public override IEnumerable<double> XAxis
        {
            get {
                return _xAxis;
            }
        }

        public override IEnumerable<double> YAxis
        {
            get {
                return _yAxis;
            }
        }
        
        /// <summary>
        /// For X = (2, 0, 0) and Y = (0, 3, 0), Z is (0, 0, 1). The cross product is not normalized
        /// again, so X and Y that are not perpendicular give a Z shorter than 1.
        /// </summary>
        public override IEnumerable<double> ZAxis
        {
            get {
                var v1 = new Melmedex.Math.Vector3f(_xAxis);
                var v2 = new Melmedex.Math.Vector3f(_yAxis);
                Melmedex.Math.Vector3f v3 = v1.CloneNormalized().CrossProduct(v2.CloneNormalized());
                return new double[]{v3.X, v3.Y, v3.Z};
            }
        }
    }
}
