// Stand-in of the structural editor's coordinate system object (Melmedex.ACT.Common.CoordinateSystem), see README:
// a plain Cartesian frame kept in memory, the global one by default.
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Analysis;

namespace Melmedex.ACT.Common
{
    public class CoordinateSystem : ICoordinateSystem
    {
        private IEnumerable<double> _origin = new double[] { 0, 0, 0 };
        private IEnumerable<double> _xAxis = new double[] { 1, 0, 0 };
        private IEnumerable<double> _yAxis = new double[] { 0, 1, 0 };
        private IEnumerable<double> _zAxis;

        public CoordinateSystem(CoordinateSystemTypeEnum type)
        {
            CoordinateSystemType = type;
        }

        public CoordinateSystemTypeEnum CoordinateSystemType { get; set; }

        public string Name { get; set; }

        /// <summary>Set by the model on its global coordinate system.</summary>
        public bool Global { get; set; }

        public int Id { get; set; }

        public virtual IEnumerable<double> Origin
        {
            get { return _origin; }
            set { _origin = value; }
        }

        /// <summary>The axes as rows of a 3x3 matrix.</summary>
        public virtual IEnumerable<double> Matrix
        {
            get { return XAxis.Concat(YAxis).Concat(ZAxis).ToArray(); }
            set
            {
                double[] m = value.ToArray();
                _xAxis = m.Take(3).ToArray();
                _yAxis = m.Skip(3).Take(3).ToArray();
                _zAxis = m.Skip(6).Take(3).ToArray();
            }
        }

        public virtual IEnumerable<double> XAxis
        {
            get { return _xAxis; }
            set { _xAxis = value; }
        }

        public virtual IEnumerable<double> YAxis
        {
            get { return _yAxis; }
            set { _yAxis = value; }
        }

        /// <summary>X cross Y unless it was set.</summary>
        public virtual IEnumerable<double> ZAxis
        {
            get
            {
                if (_zAxis != null)
                    return _zAxis;
                double[] x = XAxis.ToArray(), y = YAxis.ToArray();
                return new[] { x[1] * y[2] - x[2] * y[1], x[2] * y[0] - x[0] * y[2], x[0] * y[1] - x[1] * y[0] };
            }
            set { _zAxis = value; }
        }
        public dynamic InternalObject { get; set; }
    }
}
