/*
 * Builds a flat triangle fan for a disc lying in a plane parallel to XY at Origin, with Samples
 * wedges around the rim. The setters store new values through TryChangeValue.
 * CalculateTessellations rebuilds the whole mesh from the current fields on each call.
 * ReverseConnectivities flips both the triangle winding and the normal, from +Z to -Z.
 */
namespace Melmedex.ACT.Core.Graphics.PrimitiveShape
{
    using System;
    using System.Collections.Generic;

    using Math;

    /// <summary>
    /// Disc geometry primitive
    /// </summary>
    public class Disc : Primitive
    {
        private double _radius;
        private int _samples;
        private Vector3D _origin;
        private bool _reverseConnectivities;

        /// <summary>
        /// Constructor
        /// </summary>
        public Disc(Vector3D origin, double radius, int samples=16)
        {
            _origin = origin;
            _radius = radius;
            _samples = samples;
        }

        /// <summary>
        /// Disc origin
        /// </summary>
        public Vector3D Origin
        {
            get { return _origin; }
            set { TryChangeValue(_origin, value, () => { _origin = value; }); }
        }

        /// <summary>
        /// Disc radius (double)
        /// </summary>
        public double Radius
        {
            get { return _radius; }
            set
            {
                this.TryChangeValue(_radius, value, () =>
                {
                    _radius = value;
                });
            }
        }

        /// <summary>
        /// Number of sub-segments for the disc circumference
        /// </summary>
        public int Samples
        {
            get { return _samples; }
            set
            {
                this.TryChangeValue(_samples, value, () =>
                {
                    _samples = value;
                });
            }
        }

        /// <summary>
        /// Reverse the connectivities order
        /// </summary>
        public bool ReverseConnectivities
        {
            get { return _reverseConnectivities; }
            // Stored directly, not through TryChangeValue as the other setters are.
            set
            {
                _reverseConnectivities = value;
            }
        }

        /// <summary>
        /// Method to calculate the tessellation
        /// </summary>
        public sealed override IList<Tessellation> CalculateTessellations()
        {
            var nsamples = _samples;
            var angular_step = 2 * Math.PI / nsamples;

            // The fan holds 1 + 2*samples vertices, because rim points are not shared between
            // wedges.
            var verts = new List<double>(_samples * 3 * 3);
            var normals = new List<double>(_samples * 3 * 3);
            var connectivities = new List<int>(_samples * 3);

            // One normal shared by every vertex: (0,0,1), or (0,0,-1) when reversed.
            double n1_3d_x = 0, n1_3d_y = 0, n1_3d_z = _reverseConnectivities ? -1 : 1;
            var normals1_3d = new[] { n1_3d_x, n1_3d_y, n1_3d_z };

            // Vertex 0 is the centre, and every triangle uses it.
            verts.AddRange(new[]{Origin.X, Origin.Y, Origin.Z});
            normals.AddRange(normals1_3d);

            double theta = 0;
            for (var i = 0; i < nsamples; i++)
            {
                // First rim vertex of this wedge; since each wedge appends two, the values run 1,
                // 3, 5 and so on.
                var connindex = verts.Count / 3;

                // Swapping the two rim indices reverses the winding. With 4 samples the normal
                // order gives (0,1,2), (0,3,4), (0,5,6), (0,7,8).
                if (!_reverseConnectivities)
                    connectivities.AddRange(new[] {0, connindex, connindex + 1});
                else
                    connectivities.AddRange(new[] { 0, connindex+1, connindex});

                // Both rim points of the wedge, at theta and at theta plus one step, are built as
                // (radius, angle, 0) cylindrical coordinates and shifted by Origin.
                var cartesian = (new Vector3D(_radius, theta, 0).CylindricalToCartesian() + Origin);
                var cartesian2 = (new Vector3D(_radius, theta + angular_step, 0).CylindricalToCartesian() + Origin);
                verts.AddRange(cartesian.ToArray());
                verts.AddRange(cartesian2.ToArray());

                normals.AddRange(normals1_3d);
                normals.AddRange(normals1_3d);

                theta += angular_step;
            }

            var tessellation = new Tessellation(verts, normals, connectivities);

            var tessellations = new List<Tessellation>();
            tessellations.Add(tessellation);
            return tessellations;
        }
    }
}
