using System;
using System.Drawing;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    /// <summary>
    /// Represents a fitted Adef camber line and its properties
    /// </summary>
    public class adef
    {
        #region "Private variables"

        //Private variables
        private PointF[] points;
        /// <summary>
        /// maxMprime scales the normalised fit-point X values into m', so fit points are expected
        /// on a 0 to 1 fraction of the camber length.
        /// </summary>
        private float maxMprime;
        /// <summary>
        /// Leading edge theta in degrees; it seeds the theta integration and is converted to
        /// radians before use.
        /// </summary>
        private float leTheta;
        private int numSplinePoints;
        private spline aspline;
        private float[] mprime;
        private float[] beta;
        private float[] theta;
        private float teTheta;

        #endregion

        /// <summary>
        /// Blank constructor
        /// </summary>
        public adef()
        {
            ;
        }

        /// <summary>
        /// Adef default constructor
        /// </summary>
        /// <param name="points">A list of given Adef points</param>
        /// <param name="maxMprime">The maximum value of M'</param>
        /// <param name="leTheta">theta value at the Leading Edge</param>
        public adef(PointF[] points, float maxMprime, float leTheta)
        {
            ;

            //Copy the given array of points
            this.points = new PointF[points.Length];
            // Points are copied element by element so the in-place scaling below never changes the
            // caller's array.
            for (int i = 0; i < points.Length; i++)
            {
                this.points[i] = new PointF(points[i].X, points[i].Y);
            }
            this.maxMprime = maxMprime;
            this.leTheta = leTheta;

            //Number of spline pts is hardcoded at 101 pts
            numSplinePoints = 101;

            mprime = new float[(this.points.Length)];
            beta = new float[(this.points.Length)];
            theta = new float[(this.points.Length)];

            //Convert to m' and rad (m' and rad required to calc the spline)
            for (int i = 0; i < this.points.Length; i++)
            {
                // X scales from a 0 to 1 fraction to m', e.g. 0.5 with maxMprime 0.8 gives 0.4.
                this.points[i].X = this.maxMprime * this.points[i].X;
                // Beta goes from degrees to radians because the spline and the Math.Tan
                // integration below both work in radians.
                this.points[i].Y = (float)(Math.PI / 180.0f) * this.points[i].Y;

            }

            //Calc the spline
            aspline = new spline(this.points, numSplinePoints);

            //Calc theta, beta, m'
            float[] mp_spl = new float[numSplinePoints];
            float[] beta_spl = new float[numSplinePoints];
            float[] theta_spl = new float[numSplinePoints];
            for (int i = 0; i < numSplinePoints; i++)
            {
                mp_spl[i] = aspline.SplPts[i].X;
                beta_spl[i] = aspline.SplPts[i].Y;
            }
            // Theta is integrated forward from the leading edge, so the first spline point carries
            // leTheta, converted to radians.
            theta_spl[0] = this.leTheta * (float)Math.PI / 180.0f;
            for (int i = 1; i < numSplinePoints; i++)
            {
                // A forward Euler step, dtheta = tan(beta) * dm', using the slope at the start of
                // the step; e.g. beta 0.1 rad over dm' 0.01 adds about 0.001 rad.
                theta_spl[i] = theta_spl[i - 1] + (float)Math.Tan(beta_spl[i - 1]) * (mp_spl[i] - mp_spl[i - 1]);
            }
            //Convert rad to deg
            for (int i = 0; i < numSplinePoints; i++)
            {
                // Conversion to degrees happens only after integration, because the integration
                // needs beta in radians.
                theta_spl[i] = (float)(180.0 / Math.PI) * theta_spl[i];
                beta_spl[i] = (float)(180.0 / Math.PI) * beta_spl[i];
            }

            //Store fitpoint m', beta, theta data
            for (int i = 0; i < this.points.Length; i++)
            {
                // DefPtsIndex maps each fit point to the spline sample nearest to it, so stored
                // values are spline values, not interpolated ones.
                mprime[i] = mp_spl[aspline.DefPtsIndex[i]];
                beta[i] = beta_spl[aspline.DefPtsIndex[i]];
                theta[i] = theta_spl[aspline.DefPtsIndex[i]];
            }

            //TEtheta
            teTheta = theta[this.points.Length - 1];

        }

        /// <summary>
        /// Get the camber angle at certain M'
        /// </summary>
        /// <param name="Mps">Interested M' values</param>
        /// <returns>Camber angles at M' (deg)</returns>
        public float[] GetBetasAtMps(float[] Mps)
        {
            //Get spline M'/beta values
            float[] mp_spl = new float[numSplinePoints];
            float[] beta_spl = new float[numSplinePoints];
            for (int i = 0; i < numSplinePoints; i++)
            {
                mp_spl[i] = aspline.SplPts[i].X;
                beta_spl[i] = aspline.SplPts[i].Y;
            }
            for (int i = 0; i < numSplinePoints; i++)
            {
                beta_spl[i] = (float)(180.0 / Math.PI) * beta_spl[i];
            }
            float[] outVals = new float[Mps.Length];
            for (int i = 0; i < Mps.Length; i++)
            {
                outVals[i] = 0.0f;
            }
            // The first and last outputs are pinned to the spline end values whatever Mps holds
            // there, so Mps is expected to start at the leading edge and end at the trailing edge.
            outVals[0] = beta_spl[0];
            // With one element in Mps this overwrites index 0 with the trailing edge value; an
            // empty Mps throws here.
            outVals[(Mps.Length - 1)] = beta_spl[(numSplinePoints - 1)];

            //Find beta(s) at given mp(s)
            for (int k = 1; k < (Mps.Length - 1); k++)
            {
                // A linear search for the first spline sample beyond the requested m'; a value at
                // or past the last sample finds none and keeps its 0.
                for (int i = 1; i < numSplinePoints; i++)
                {
                    if (mp_spl[i] > Mps[k])
                    {
                        // Linear interpolation; e.g. Mps 0.25 between samples at 0.2 and 0.3 takes
                        // half of each neighbour's beta.
                        outVals[k] = beta_spl[i - 1] * (mp_spl[i] - Mps[k]) / (mp_spl[i] - mp_spl[i - 1]) + beta_spl[i] * (Mps[k] - mp_spl[i - 1]) / (mp_spl[i] - mp_spl[i - 1]);
                        break;
                    }
                }
            }

            return outVals;
        }

        /// <summary>
        /// Get the camber(theta) angle at certain M'
        /// </summary>
        /// <param name="Mps">Interested M' values</param>
        /// <returns>Camber angles at M' (deg)</returns>
        public float[] GetThetasAtMps(float[] Mps)
        {
            //Get spline M'/beta values
            float[] mp_spl = new float[numSplinePoints];
            float[] beta_spl = new float[numSplinePoints];
            for (int i = 0; i < numSplinePoints; i++)
            {
                mp_spl[i] = aspline.SplPts[i].X;
                beta_spl[i] = aspline.SplPts[i].Y;
            }

            float[] theta_spl = new float[numSplinePoints];
            // The theta profile is rebuilt from the spline on every call with the same forward
            // Euler rule the constructor uses, so both give matching values.
            theta_spl[0] = leTheta * (float)Math.PI / 180.0f;
            for (int i = 1; i < numSplinePoints; i++)
            {
                theta_spl[i] = theta_spl[i - 1] + (float)Math.Tan(beta_spl[i - 1]) * (mp_spl[i] - mp_spl[i - 1]);
            }
            for (int i = 0; i < numSplinePoints; i++)
            {
                theta_spl[i] = (float)(180.0 / Math.PI) * theta_spl[i];
                beta_spl[i] = (float)(180.0 / Math.PI) * beta_spl[i];
            }

            float[] outVals = new float[Mps.Length];
            for (int i = 0; i < Mps.Length; i++)
            {
                outVals[i] = 0.0f;
            }
            // The ends are pinned the same way as in GetBetasAtMps, so the same end and length
            // rules apply.
            outVals[0] = theta_spl[0];
            outVals[(Mps.Length - 1)] = theta_spl[(numSplinePoints - 1)];

            //Find theta(s) at given mp(s)
            for (int k = 1; k < (Mps.Length - 1); k++)
            {
                for (int i = 1; i < numSplinePoints; i++)
                {
                    if (mp_spl[i] > Mps[k])
                    {
                        // Interpolation is linear between neighbouring spline thetas; values
                        // outside the spline range stay 0.
                        outVals[k] = theta_spl[i - 1] * (mp_spl[i] - Mps[k]) / (mp_spl[i] - mp_spl[i - 1]) + theta_spl[i] * (Mps[k] - mp_spl[i - 1]) / (mp_spl[i] - mp_spl[i - 1]);
                        break;
                    }
                }
            }

            return outVals;
        }

        #region "Public properties"
        /// <summary>
        /// Calculated Mprime values
        /// </summary>
        public float[] Mprime
        {
            get { return mprime; }
        }

        /// <summary>
        /// Calculated beta values
        /// </summary>
        public float[] Beta
        {
            get { return beta; }
        }

        /// <summary>
        /// Calculated theta values
        /// </summary>
        public float[] Theta
        {
            get { return theta; }
        }

        /// <summary>
        /// Adef fitpoints
        /// </summary>
        public PointF[] Fitpoints
        {
            // The returned array holds the scaled values, m' and radians, not the degrees and
            // fractions that were passed in.
            get { return points; }
        }

        /// <summary>
        /// Adef camber line length
        /// </summary>
        public float Length
        {
            get { return aspline.Length; }
        }

        /// <summary>
        /// TE theta value
        /// </summary>
        public float TEtheta
        {
            get { return teTheta; }
        }

        #endregion
    }
}
