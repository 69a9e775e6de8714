/*
 * Builds a sphere of Radius around Origin as a grid of four-vertex patches. Theta steps around the
 * full circle and phi runs from one pole to the other, each in Samples steps. Every patch has its
 * own four vertices, and each vertex's normal is its offset from the centre scaled to unit length.
 * The mesh is rebuilt from the current fields on every call to CalculateTessellations.
 */
namespace Melmedex.ACT.Core.Graphics.PrimitiveShape
{
    using System;
    using System.Collections.Generic;

    using Math;

    /// <summary>
    /// Sphere geometry primitive
    /// </summary>
    public class Sphere : Primitive
    {
        private double _radius;
        private int _samples;
        private Vector3D _origin;

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public Sphere(Vector3D origin, double radius, int samples=16)
        {
            _origin = origin;
            _radius = radius;
            _samples = samples;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Sphere origin
        /// </summary>
        public Vector3D Origin
        {
            get { return _origin; }
            set { TryChangeValue(_origin, value, () => { _origin = value; }); }
        }

        /// <summary>
        /// Radius of the sphere
        /// </summary>
        public double Radius
        {
            get{ return _radius; }
            set 
            {
                this.TryChangeValue(_radius, value, () =>
                {
                    _radius = value;
                });
            }
        }

        /// <summary>
        /// Number of sub-segments for the sphere's circumference
        /// </summary>
        public int Samples 
        {
            get { return _samples; }
            set { this.TryChangeValue(_samples, value, () => { _samples = value; }); }
        }

        #endregion

        /// <summary>
        /// Method to calculate the tessellation
        /// </summary>
        public sealed override IList<Tessellation> CalculateTessellations()
        {
            // The same count divides both angles, so theta steps by 2π/n and phi by π/n.
            // Nominally, 16 samples give 16 × 16 = 256 patches and 1024 vertices.
            var nsamples1 = Samples; //theta
            var nsamples2 = Samples; //phi

            var angular_step1 = 2*Math.PI/nsamples1;
            var angular_step2 = Math.PI/nsamples2;

            var verts = new List<double>(nsamples1*nsamples2*3*4);
            var normals = new List<double>(nsamples1*nsamples2*3*4);
            var connectivities = new List<int>(nsamples1*nsamples2*4);

            double theta = 0;
            double phi;

            while (theta < 2 * Math.PI)
            {
                phi = 0;
                while (phi < Math.PI)
                {
                    // Index of this patch's first vertex; each patch appends four.
                    var connindex = verts.Count / 3;
                    // Each patch record is five ints: the value 4, then the vertex indices in the
                    // order n1, n3, n4, n2. That order walks round the patch rather than
                    // zigzagging across it.
                    connectivities.AddRange(new[] { 4, connindex, connindex + 2, connindex + 3, connindex + 1 });

                    // Corners at (theta, phi), (theta+step, phi), (theta, phi+step) and
                    // (theta+step, phi+step), held as offsets from the centre before Origin is
                    // added.
                    var n1 = new Vector3D(Radius, theta, phi).SphericalToCartesian();
                    var n2 = new Vector3D(Radius, theta + angular_step1, phi).SphericalToCartesian();
                    var n3 = new Vector3D(Radius, theta, phi + angular_step2).SphericalToCartesian();
                    var n4 = new Vector3D(Radius, theta + angular_step1, phi + angular_step2).SphericalToCartesian();
                    var sph1 = (n1 + Origin);
                    var sph2 = (n2 + Origin);
                    var sph3 = (n3 + Origin);
                    var sph4 = (n4 + Origin);
                    verts.AddRange(sph1.ToArray());
                    verts.AddRange(sph2.ToArray());
                    verts.AddRange(sph3.ToArray());
                    verts.AddRange(sph4.ToArray());

                    // Normalize is called only after the positions are built from these same
                    // vectors, so the offsets can then serve as radial normals.
                    n1.Normalize();
                    n2.Normalize();
                    n3.Normalize();
                    n4.Normalize();
                    normals.AddRange(n1.ToArray());
                    normals.AddRange(n2.ToArray());
                    normals.AddRange(n3.ToArray());
                    normals.AddRange(n4.ToArray());

                    phi += angular_step2;
                }
                theta += angular_step1;
            }
            var tessellations = new List<Tessellation>();
            var tessellation = new Tessellation(verts, normals, connectivities);
            tessellations.Add(tessellation);
            return tessellations;
        }
    }
}
