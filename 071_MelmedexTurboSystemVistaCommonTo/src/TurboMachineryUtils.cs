using System;
using System.Drawing;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    public class Utils
    {
        /// <summary>
        /// Calculates the Y component of the line where it crosses the given X.
        /// Line defined by the 2 points.
        /// Bounded means under or over extrapolation will not occur
        /// </summary>
        public static double LinearInterp(PointF lower, PointF upper, double x, bool bounded)
        {
            // calculate the intersection value
            double weight = (x - lower.X) / (upper.X - lower.X);
            double y = lower.Y * (1 - weight) + upper.Y * weight;

            if (bounded)
            {
                // Clamp to the range spanned by the two points' Y values, whichever order they
                // are in.
                if (y > Math.Max(lower.Y, upper.Y))
                {
                    y = Math.Max(lower.Y, upper.Y);
                }
                if (y < Math.Min(lower.Y, upper.Y))
                {
                    y = Math.Min(lower.Y, upper.Y);
                }
            }
            return y;
        }

        /// <summary>
        /// Calculate RMS of 2 values
        /// </summary>
        public static double RMS(double value1, double value2)
        {
            return Math.Sqrt(0.5 * (value1 * value1 + value2 * value2));
        }

        /// <summary>
        /// Find magnitude of velocity given meridional and tangential components
        /// </summary>
        public static double VelMag(double meridVel, double tangVel)
        {
            return Math.Sqrt(meridVel * meridVel + tangVel * tangVel);
        }

        /// <summary>
        /// Convert degrees to radians
        /// </summary>
        public static double DegreesToRadians(double angle)
        {
            return (Math.PI / 180) * angle;
        }

        /// <summary>
        /// Convert radians to degrees
        /// </summary>
        public static double RadiansToDegrees(double angle)
        {
            return (180 / Math.PI) * angle;
        }

        public static double ScalarProd(Vector2D vector1, Vector2D vector2)
        {
            return vector1.X * vector2.X + vector1.Y * vector2.Y;
        }

        public static double Angle2D(Vector2D vector1, Vector2D vector2)
        {
            // Returns degrees in 0..180. A zero-length vector gives NaN.
            return RadiansToDegrees(Math.Acos(ScalarProd(vector1, vector2) / (vector1.Length * vector2.Length)));
        }

        public static double Choke(gasProps props, double t0, double p0, double area)
        {
            switch (props.GasModel)
            {
                case 0: 
                    {
                        // Ideal gas choked mass flow per unit area, using stagnation conditions:
                        // sqrt(γ/R)·(2/(γ+1))^((γ+1)/(2(γ-1))). Example: with γ=1.4 the exponent
                        // is 3.
                        double C1 = Math.Sqrt(props.Gamma / props.R) * Math.Pow(2.0F / (1.0F + props.Gamma), 0.5F * (props.Gamma + 1.0F) / (props.Gamma - 1.0F));
                        return C1 * area * p0 / Math.Sqrt(t0);
                    }
                case 1: 
                    {
                        return RealGasUtils.Choke(props, t0, p0, area);
                    }
                default: 
                    {
                        throw new System.ApplicationException("Unknown gas model when calculating choke flow");
                    }
            }
        }


    }
    public class Vector2D
    {
        private PointF _pt1;
        private PointF _pt2;

        public Vector2D(PointF start, PointF end)
        {
            _pt1 = start;
            _pt2 = end;
        }

        public double Length
        {
            get
            {
                return Math.Sqrt(this.X * this.X + this.Y * this.Y);
            }

        }

        public double X
        {
            get
            {
                return _pt2.X - _pt1.X;
            }
        }

        public double Y
        {
            get
            {
                return _pt2.Y - _pt1.Y;
            }
        }

        public PointF Base
        {
            get
            {
                return _pt1;
            }
        }

    }
}
