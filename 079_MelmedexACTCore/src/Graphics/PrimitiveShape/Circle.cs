/*
 * Produces a single Tessellation for a circle of Radius around Origin, sampled at angular steps of
 * 2π divided by Samples, with no normals or connectivity. Setters go through
 * Primitive.TryChangeValue, so negative values throw and unchanged values do nothing.
 */
using Melmedex.ACT.Core.Math;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.Graphics.PrimitiveShape
{

    public class Circle : Primitive
    {
        private double _radius;
        private int _samples;
        private Vector3D _origin;

        public Circle(Vector3D origin, double radius, int samples = 16)
        {
            _origin = origin;
            _radius = radius;
            _samples = samples;
        }
        

        public Vector3D Origin
        {
            get { return _origin; }
            set
            {
                TryChangeValue(_origin, value, () => _origin = value);
            }
        }

        public double Radius
        {
            get { return _radius; }
            set { this.TryChangeValue(_radius, value, () => { _radius = value; }); }
        }

        public int Samples
        {
            get { return _samples; }
            set { this.TryChangeValue(_samples, value, () => { _samples = value; }); }
        }

        public sealed override IList<Tessellation> CalculateTessellations()
        {
            int stepping = _samples;
            double step = 2.0 * System.Math.PI / stepping;
            // A capacity of Samples × 9 doubles covers three 3-component points per step. The list
            // actually holds the origin once, followed by two points per step.
            var pts = new List<double>(_samples * 3 * 3);
            double[] start = new double[] { Origin.X, Origin.Y, Origin.Z };
            pts.AddRange(start);

            double current = 0.0;

            // Create tessellation points
            while (current < 2.0 * System.Math.PI)
            {
                // Each pass adds the edge point at the current angle and the one a step further,
                // so interior edge points appear twice. With Samples 4, the pairs are 0–π/2,
                // π/2–π, π–3π/2 and 3π/2–2π. The pass count comes from comparing the accumulated
                // angle with 2π, not from counting samples.
                Vector3D p1 = new Vector3D(_radius, current, 0.0).CylindricalToCartesian() + Origin;
                Vector3D p2 = new Vector3D(_radius, (current + step), 0.0).CylindricalToCartesian() + Origin;
                pts.AddRange(p1.ToArray());
                pts.AddRange(p2.ToArray());
                current += step;
            }
            List<Tessellation> tessellations = new List<Tessellation>();
            Tessellation tessellation = new Tessellation(pts, null, null);
            tessellations.Add(tessellation);

            return tessellations;
        }
    }
}
