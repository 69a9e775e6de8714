using System;
using System.Drawing;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    /// <summary>
    /// Calculates the meridional length of a curve from defining points.
    /// </summary>
    public class mdef
    {
        private PointF[] points;
        private int numSplinePoints;
        private spline mspline;
        private float[] s, m, mprime;
        private float maxMprime;

        /// <summary>
        /// Default constructor
        /// </summary>
        public mdef()
        {
        }

        /// <summary>
        /// Constructor that takes an array of points defining the curve.
        /// </summary>
        /// <param name="points">Array of 'PointF' which define the curve.</param>
        public mdef(PointF[] points)
        {
            // The defining points are copied one by one, so later changes to the caller's array do
            // not alter Fitpoints.
            this.points = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                this.points[i] = new PointF(points[i].X, points[i].Y);
            }

            // Every query walks these 101 spline points; resampled values are linear
            // interpolations between them, so accuracy is bounded by this count.
            numSplinePoints = 101;

            s = new float[this.points.Length];
            m = new float[this.points.Length];
            mprime = new float[this.points.Length];

            // Spline the 'defining' points and get a new, spline representation.
            mspline = new spline(points, numSplinePoints);
            // Calculate the arclength along both the actual and spline curves.
            float[] vistam = new float[numSplinePoints];
            float[] arclength = new float[numSplinePoints];
            float dist;
            vistam[0] = 0.0f;
            arclength[0] = 0.0f;
            for (int index = 1; index < numSplinePoints; index++)
            {
                dist = mspline.Dist(mspline.SplPts[index - 1], mspline.SplPts[index]);
                // M prime is the trapezoid-rule integral of ds/Y along the spline, so every spline
                // Y must be nonzero; a point on the axis (Y = 0) makes the sum infinite. Example:
                // a segment of length 0.1 with Y of 2 and 4 adds 0.1 * 0.5 * (0.5 + 0.25) =
                // 0.0375.
                vistam[index] = vistam[index - 1] + (dist * 0.5f * ((1 / mspline.SplPts[index].Y) + (1 / mspline.SplPts[index - 1].Y)));
                arclength[index] = arclength[index - 1] + dist;
            }
            // Calculate the stations along the actual curve.
            float[] vistaStation = new float[numSplinePoints];
            for (int index = 0; index < numSplinePoints; index++)
            {
                // Normalizes by total length so S runs from 0 at the first spline point to 1 at
                // the last; a curve of zero length divides by zero here.
                vistaStation[index] = arclength[index] / arclength[numSplinePoints - 1];
            }
            // Initialize arrays of S, M and M-prime for each point that
            // was passed in as a 'defining' point.
            for (int index = 0; index < this.points.Length; index++)
            {
                // DefPtsIndex maps each defining point to its spline index, so S, M and M prime
                // are exact at the defining points, not interpolated.
                s[index] = vistaStation[mspline.DefPtsIndex[index]];
                m[index] = arclength[mspline.DefPtsIndex[index]];
                mprime[index] = vistam[mspline.DefPtsIndex[index]];
            }

            // The last defining point carries the largest M prime because the integral only grows
            // along the curve when every Y is positive.
            maxMprime = mprime[this.points.Length - 1];
        }

        /// <summary>
        /// Returns the curve angle equally spread out over number of points
        /// </summary>
        /// <param name="numPts">Number of Points</param>
        public float[] GetAnglesOnCurve(int numPts)
        {
            // Here vistaStation is the raw cumulative length and arclength the normalized one, the
            // reverse of their roles in the constructor and GetMpsOnCurve.
            float[] vistaStation= new float[numSplinePoints];
            float[] arclength=new float[numSplinePoints];
            float dist;
            float[] angle=new float[numSplinePoints];
            float[] values=new float[numPts];

            vistaStation[0] = 0.0f;

            for (int index = 1; index < numSplinePoints; index++)
            {
                dist = mspline.Dist(mspline.SplPts[index - 1], mspline.SplPts[index]);
                vistaStation[index] = vistaStation[index - 1] + (dist);
            }

            for (int index = 0; index < numSplinePoints; index++)
            {
                arclength[index] = vistaStation[index] / vistaStation[numSplinePoints - 1];
            }

            for (int index = 0; index < numSplinePoints-1; index++)
            {
                // Atan2 takes the X change first, so the angle is measured from the Y direction: 0
                // degrees when a segment runs in +Y only, 90 when it runs in +X only.
                angle[index] = (float)(((180.0 / Math.PI)) * (Math.Atan2((double)(mspline.SplPts[index + 1].X - mspline.SplPts[index].X), (double)(mspline.SplPts[index + 1].Y - mspline.SplPts[index].Y))));
            }

            // There are only numSplinePoints - 1 segment angles, so the last value is extrapolated
            // linearly from the two before it. Example: 10 and 12 degrees give 14.
            angle[numSplinePoints-1] = 2.0f * angle[numSplinePoints - 2] - angle[numSplinePoints - 3];

            values[0]=angle[0];
            // The ends are set directly; numPts must be at least 2, and with 1 the last write
            // overwrites the first.
            values[numPts-1]=angle[numSplinePoints-1];

            float pointer = 0.0f;

            for (int index = 1; index < numPts - 1; index++)
            {
                // Targets are equally spaced in normalized length. Example: numPts = 5 gives 0.25,
                // 0.5 and 0.75 for the interior points.
                pointer = ((float)index) / ((float)numPts - 1);

                for (int i = 1; i < numSplinePoints; i++)
                {
                    // The strict > picks the first spline station past the target, so a target
                    // equal to a station still interpolates within the following segment; a target
                    // never passed leaves that entry at 0.
                    if (arclength[i] > pointer)
                    {
                        // Linear interpolation between stations i - 1 and i, weighted by the
                        // distance of the target to each end.
                        values[index] = angle[i - 1] * (arclength[i] - pointer) / (arclength[i] - arclength[i - 1]) + angle[i] * (pointer - arclength[i - 1]) / (arclength[i] - arclength[i - 1]);

                        break;
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Returns the curve Mp's equally spread out over number of points
        /// </summary>
        /// <param name="numPts">Number of Points</param>
        public float[] GetMpsOnCurve(int numPts)
        {
            float[] vistam = new float[numSplinePoints];
            float[] arclength = new float[numSplinePoints];
            float[] vistaStation = new float[numSplinePoints];
            float dist;
            float[] values = new float[numPts];

            vistam[0] = 0.0f;
            arclength[0] = 0.0f;

            for (int index = 1; index < numSplinePoints; index++)
            {
                dist = mspline.Dist(mspline.SplPts[index - 1], mspline.SplPts[index]);

                vistam[index] = vistam[index - 1] + (dist * 0.5f * ((1 / mspline.SplPts[index].Y) + (1 / mspline.SplPts[index - 1].Y)));
                arclength[index] = arclength[index - 1] + dist;
            }

            for (int index = 0; index < numSplinePoints; index++)
            {
                vistaStation[index] = arclength[index] / arclength[numSplinePoints - 1];
            }

            // Unlike the angle and point resamplers, the result is M prime itself, not its
            // normalized value; the first entry is 0 and the last equals the value at the final
            // spline point.
            values[0] = vistam[0];
            values[numPts - 1] = vistam[numSplinePoints - 1];

            float pointer = 0.0f;

            for (int index = 1; index < numPts - 1; index++)
            {
                pointer = ((float)index) / ((float)numPts - 1);

                for (int i = 1; i < numSplinePoints; i++)
                {
                    // The search runs over normalized length but the interpolated value is M
                    // prime, so output is equally spaced in length, not in M prime.
                    if (vistaStation[i] > pointer)
                    {
                        values[index] = vistam[i - 1] * (vistaStation[i] - pointer) / (vistaStation[i] - vistaStation[i - 1]) + vistam[i] * (pointer - vistaStation[i - 1]) / (vistaStation[i] - vistaStation[i - 1]);

                        break;
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Returns the curve points equally spread out over number of points
        /// </summary>
        /// <param name="numPts">Number of Points</param>
        public PointF[] GetPtsOnCurve(int numPts)
        {
            float[] vistaStation = new float[numSplinePoints];
            float[] arclength = new float[numSplinePoints];
            float dist;
            PointF[] values = new PointF[numPts];

            for (int i = 0; i < numPts; i++)
            {
                // Every slot starts at the origin, so an interior point whose target is never
                // found stays at (0, 0).
                values[i] = new PointF(0, 0);
            }

            vistaStation[0] = 0.0f;

            for (int index = 1; index < numSplinePoints; index++)
            {
                dist = mspline.Dist(mspline.SplPts[index - 1], mspline.SplPts[index]);

                vistaStation[index] = vistaStation[index - 1] + (dist);
            }

            for (int index = 0; index < numSplinePoints; index++)
            {
                arclength[index] = vistaStation[index] / vistaStation[numSplinePoints - 1];
            }

            // End points are the spline ends themselves, which keeps the resampled curve pinned to
            // the original end points.
            values[0] = mspline.SplPts[0];
            values[numPts - 1] = mspline.SplPts[numSplinePoints - 1];


            float pointer = 0.0f;

            for (int index = 1; index < numPts - 1; index++)
            {
                pointer = ((float)index) / ((float)numPts - 1);

                for (int i = 1; i < numSplinePoints; i++)
                {
                    if (arclength[i] > pointer)
                    {
                        values[index].X = mspline.SplPts[i - 1].X * (arclength[i] - pointer) / (arclength[i] - arclength[i - 1]) + mspline.SplPts[i].X * (pointer - arclength[i - 1]) / (arclength[i] - arclength[i - 1]);
                        values[index].Y = mspline.SplPts[i - 1].Y * (arclength[i] - pointer) / (arclength[i] - arclength[i - 1]) + mspline.SplPts[i].Y * (pointer - arclength[i - 1]) / (arclength[i] - arclength[i - 1]);

                        break;
                    }
                }
            }

            return values;
        }

        /// <summary>
        /// Returns the spline-fit curve point for a particular value of S. Note that S is [0,1].
        /// </summary>
        /// <param name="Sreq">Required value of S</param>
        public PointF GetPtAtS(float Sreq)
        {
            float[] arclength = new float[numSplinePoints];
            float dist;
            PointF p = mspline.SplPts[numSplinePoints - 1];

            arclength[0] = 0.0f;

            for (int index = 1; index < numSplinePoints; index++)
            {
                dist = mspline.Dist(mspline.SplPts[index - 1], mspline.SplPts[index]);

                arclength[index] = arclength[index - 1] + (dist);
            }

            for (int index = 0; index < numSplinePoints; index++)
            {
                // Normalization makes Sreq a fraction of length in [0,1].
                arclength[index] = arclength[index] / arclength[numSplinePoints - 1];
            }

            // When Sreq is 1 or more no station exceeds it, so the method returns the end point;
            // negative Sreq extrapolates off the first segment.
            for (int i = 1; i < numSplinePoints; i++)
            {
                if (arclength[i] > Sreq)
                {
                    p.X = mspline.SplPts[i - 1].X * (arclength[i] - Sreq) / (arclength[i] - arclength[i - 1]) + mspline.SplPts[i].X * (Sreq - arclength[i - 1]) / (arclength[i] - arclength[i - 1]);
                    p.Y = mspline.SplPts[i - 1].Y * (arclength[i] - Sreq) / (arclength[i] - arclength[i - 1]) + mspline.SplPts[i].Y * (Sreq - arclength[i - 1]) / (arclength[i] - arclength[i - 1]);

                    break;
                }
            }

            return p;
        }

        /// <summary>
        /// Return an array of 'S', as defined by Vista-M, for each of the defining points.
        /// </summary>
        public float[] S { get { return s; } }

        /// <summary>
        /// Returns an array of 'M', as defined by Vista-M, for each of the defining points.
        /// </summary>
        public float[] M { get { return m; } }

        /// <summary>
        /// Returns an array of 'M prime', as defined by Vista-M, for each of the defining points.
        /// </summary>
        public float[] Mprime { get { return mprime; } }

        /// <summary>
        /// Returns an array of PointF which defines the points that Mprime is computed on.
        /// </summary>
        public PointF[] Fitpoints { get { return points; } }

        /// <summary>
        /// Returns the total length of the curve.
        /// </summary>
        public float Length { get { return mspline.Length; } }

        /// <summary>
        /// Returns the maximum Mprime value.  Used for normalizing individual Mprime's.
        /// </summary>
        public float MaxMprime { get { return maxMprime; } }
    }
}
