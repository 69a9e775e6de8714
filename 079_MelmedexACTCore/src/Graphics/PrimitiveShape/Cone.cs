/*
 * Builds a triangle mesh for a cone or truncated cone whose axis runs along +Z from Origin for
 * Length, with separate radii at the bottom and top. Two Disc primitives sit at the two ends, and
 * the setters keep them in step with Origin, Length, the radii and Samples. When Closed is true,
 * the disc meshes are appended as caps. The side mesh is computed from this class's own fields.
 * CalculateTessellations returns the side first, then the bottom cap, then the top cap.
 */
namespace Melmedex.ACT.Core.Graphics.PrimitiveShape
{
    using System;
    using System.Collections.Generic;

    using Math;

    /// <summary>
    /// Cone geometry primitive
    /// </summary>
    public class Cone : Primitive
    {
        private Vector3D _origin;
        private double _length;
        /// <summary>
        /// _bottomRadius and _topRadius mirror the disc radii. The side mesh reads these fields
        /// while the radius getters read the discs, so each radius setter writes both.
        /// </summary>
        private double _bottomRadius;
        private double _topRadius;
        private int _samples;
        private bool _closed;

        /// <summary>
        /// Cap discs owned by the cone. The bottom sits at Origin and the top at Origin plus Length
        /// on Z, and both use the cone's sample count.
        /// </summary>
        private readonly Disc _bottomDisc;
        private readonly Disc _topDisc;

        /// <summary>
        /// Constructor
        /// </summary>
        public Cone(Vector3D origin, double length, double bottomRadius, double topRadius, int samples=16)
        {
            _origin = origin;
            _length = length;
            _samples = samples;
            _bottomRadius = bottomRadius;
            _topRadius = topRadius;
            _bottomDisc = new Disc(origin, bottomRadius, samples);
            // The top cap is offset only along Z, which fixes the axis to +Z; for example, origin
            // (1,2,3) and length 5 puts it at (1,2,8).
            _topDisc = new Disc(origin + new Vector3D(0, 0, length), topRadius, samples);
            // Caps stay out of the mesh until Closed is set.
            _closed = false;
        }

        /// <summary>
        /// Cone origin
        /// </summary>
        public Vector3D Origin
        {
            get { return _origin; }
            set
            {
                TryChangeValue(_origin, value, () =>
                {
                    // Both discs follow the new origin, with the top placed at the new origin plus
                    // Length on Z.
                    _origin = value; _topDisc.Origin = _origin + new Vector3D(0, 0, Length);
                    _bottomDisc.Origin = _origin;
                });
            }
        }

        /// <summary>
        /// Length of the cone
        /// </summary>
        public double Length
        {
            get { return _length; }
            set
            {
                this.TryChangeValue(_length, value, () =>
                                                    {
                                                        _length = value;
                                                        // Only the top disc's Z changes, to Origin.Z plus
                                                        // the new length. Its X and Y stay as they were, and
                                                        // they match Origin as long as Origin was set
                                                        // through its own setter.
                                                        _topDisc.Origin = new Vector3D(_topDisc.Origin.X, _topDisc.Origin.Y,
                                                                                       Origin.Z + value);
                                                    });
            }
        }

        /// <summary>
        /// Top radius of the cone
        /// </summary>
        public double TopRadius
        {
            get { return _topDisc.Radius; }
            set
            {
                this.TryChangeValue(_topDisc.Radius, value, () =>
                {
                    // The disc radius drives the getter and the field drives the side mesh, so
                    // both are written.
                    _topDisc.Radius = value;
                    _topRadius = value;
                });
            }
        }

        /// <summary>
        /// Bottom radius of the cone
        /// </summary>
        public double BottomRadius
        {
            get { return _bottomDisc.Radius; }
            set
            {
                this.TryChangeValue(_bottomDisc.Radius, value, () =>     
                    {
                        _bottomDisc.Radius = value;
                        _bottomRadius = value;
                    });
            }
        }

        /// <summary>
        /// Number of sub-segments for the cone circumference
        /// </summary>
        public int Samples
        {
            get { return _samples; }
            set
            {
                this.TryChangeValue(_samples, value, () =>
                    {
                        _samples = value;
                        // Both caps take the side's sample count, so their rim points fall at the
                        // same angles as the side strips.
                        _bottomDisc.Samples = value;
                        _topDisc.Samples = value;
                    });
            }
        }

        /// <summary>
        /// Closed cone (boolean value)
        /// </summary>
        public bool Closed
        {
            get { return _closed; }
            set
            {
                this.TryChangeValue(_closed, value, () =>
                {
                    _closed = value;
                });
            }
        }

        /// <summary>
        /// Builds the side surface as nsamples flat strips. Each strip has four unshared vertices,
        /// two on the bottom circle and two on the top, and two triangles, so 16 samples give 64
        /// vertices and 32 triangles.
        /// </summary>
        Tessellation GetLateralConeTesselation()
        {
            
            var nsamples = _samples;
            //Angular step for each sub-segment
            var angular_step = 2*Math.PI/nsamples;

            var verts = new List<double>(nsamples*3*4);
            var normals = new List<double>(nsamples*3*4);
            var connectivities = new List<int>(nsamples*4);

            double angle = 0;
            for (var i = 0; i < nsamples; i++)
            {
                angle = i*angular_step;
                // Index of this strip's first vertex; each strip appends four, so strip i starts
                // at 4*i.
                var connindex = verts.Count/3;

                // Points are built as (radius, angle, height), converted with
                // CylindricalToCartesian and then shifted by Origin.
                var v1 = new Vector3D(_bottomRadius, angle, 0);
                var v2 = new Vector3D(_bottomRadius, angle + angular_step, 0);
                var v3 = new Vector3D(_topRadius, angle, _length);
                var v4 = new Vector3D(_topRadius, angle + angular_step, _length);

                var p1 = (v1.CylindricalToCartesian() + Origin);
                var p2 = (v2.CylindricalToCartesian() + Origin);
                var p3 = (v3.CylindricalToCartesian() + Origin);
                var p4 = (v4.CylindricalToCartesian() + Origin);
                
                verts.AddRange(p1.ToArray());
                verts.AddRange(p2.ToArray());
                verts.AddRange(p3.ToArray());
                verts.AddRange(p4.ToArray());

                // Triangles (0,1,2) and (1,3,2), relative to the strip: bottom-left, bottom-right,
                // top-left, then bottom-right, top-right, top-left.
                connectivities.AddRange(new[] { connindex, connindex+1, connindex+2, connindex+1, connindex+3, connindex+2 });

                if (_length > 0)
                {
                    // Slant direction from the top edge down to the bottom edge, made unit length.
                    var v13 = p1-p3;
                    var v24 = p2-p4;
                    v13.Normalize();
                    v24.Normalize();
                  
                    // Unit tangent of the circle at each edge angle.
                    var sin1 = new Vector3D(-Math.Sin(angle), Math.Cos(angle), 0);
                    var sin2 = new Vector3D(-Math.Sin(angle + angular_step), Math.Cos(angle + angular_step), 0);

                    // The slant lies in the plane of the axis and the radius, so it is
                    // perpendicular to the tangent and the cross product is already unit length.
                    // For equal radii the slant is (0,0,-1) and the normal becomes (cos a, sin a,
                    // 0), pointing outward.
                    var n1 = v13.CrossProduct(sin1);
                    var n2 = v24.CrossProduct(sin2);

                    // Each edge normal goes to both the bottom and the top vertex of that edge,
                    // following the vertex order p1, p2, p3, p4.
                    normals.AddRange(n1.ToArray());
                    normals.AddRange(n2.ToArray());
                    normals.AddRange(n1.ToArray());
                    normals.AddRange(n2.ToArray());
                }
                else
                {
                    // With zero or negative length the strip is treated as flat, and every vertex
                    // gets +Z.
                    var n = new[] { 0, 0, 1.0 };
                    normals.AddRange(n);
                    normals.AddRange(n);
                    normals.AddRange(n);
                    normals.AddRange(n);
                }
            }
            var tessellation = new Tessellation(verts, normals, connectivities);
            return tessellation;
        }

        /// <summary>
        /// Method to calculate the tessellation
        /// </summary>
        public sealed override IList<Tessellation> CalculateTessellations()
        {
            var tessellations = new List<Tessellation>();

            var tessellation = GetLateralConeTesselation();
            tessellations.Add(tessellation);

            // Each cap is the first entry of that disc's Tesselations. ReverseConnectivities is
            // not set on either disc here, so both caps use the disc's default winding and +Z
            // normal.
            if (_closed)
            {
                var tessel2 = _bottomDisc.Tesselations[0];
                var tessel3 = _topDisc.Tesselations[0];
                tessellations.Add(tessel2);
                tessellations.Add(tessel3);
            }

            return tessellations;
        }
    }
}
