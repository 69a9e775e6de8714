using System;
using System.Drawing;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    /// <summary>
    /// This class manages splines.  It creates a set of spline points from a set of
    /// defining points.
    /// </summary>
    public class spline
    {
        /// <summary>
        /// Stores the defining points
        /// </summary>
        private PointF[] defPts;

        /// <summary>
        /// Number of spline points
        /// </summary>
        private int nSplPts;

        /// <summary>
        /// parameter value at the defining points
        /// </summary>
        private float[] defS;

        /// <summary>
        /// Tridiagonal matrix coeffs
        /// </summary>
        private float[] matrixA;

        /// <summary>
        /// Tridiagonal matrix coeffs
        /// </summary>
        private float[] matrixB;

        /// <summary>
        /// Tridiagonal matrix coeffs
        /// </summary>
        private float[] matrixC;

        /// <summary>
        /// Tridiagonal RHS vector
        /// </summary>
        private float[] XmatrixD;

        /// <summary>
        /// Tridiagonal RHS vector
        /// </summary>
        private float[] YmatrixD;

        /// <summary>
        /// X derivatives at defining points
        /// </summary>
        private float[] Xderivs;

        /// <summary>
        /// Y derivatives at defining points
        /// </summary>
        private float[] Yderivs;

        /// <summary>
        /// Spline point index at defining points
        /// </summary>
        private int[] defPtsIndex;

        /// <summary>
        /// Number of spline pts per defining point
        /// </summary>
        private int[] nSegPts;

        /// <summary>
        /// parameter values at spline points
        /// </summary>
        private float[] s;

        /// <summary>
        /// Spline points
        /// </summary>
        private PointF[] splPts;

        /// <summary>
        /// Spline length
        /// </summary>
        private float length;

        /// <summary>
        /// Create a cubic spline between a set of defining points. 
        /// </summary>
        /// <param name="defPts">Defining points defining the spline</param>
        /// <param name="nSplPts">Total number of spline points, including start and end points</param>
        public spline(PointF[] defPts, int nSplPts)
        {
            // Store the defining points for future calls
            this.defPts = defPts;
            this.nSplPts = nSplPts;

            // Set array sizes
            defS = new float[this.defPts.Length];
            // The tridiagonal system has one row per interior defining point, so at least three
            // defining points are needed; with two, these arrays have length zero and the solve
            // below fails.
            matrixA = new float[this.defPts.Length - 2];
            matrixB = new float[this.defPts.Length - 2];
            matrixC = new float[this.defPts.Length - 2];
            XmatrixD = new float[this.defPts.Length - 2];
            YmatrixD = new float[this.defPts.Length - 2];
            Xderivs = new float[this.defPts.Length];
            Yderivs = new float[this.defPts.Length];
            defPtsIndex = new int[this.defPts.Length];
            nSegPts = new int[this.defPts.Length - 1];
            s = new float[this.nSplPts];
            splPts = new PointF[nSplPts];
            for (int i = 0; i < nSplPts; i++)
            {
                splPts[i] = new PointF(0, 0);
            }
            length = 0;

            // Calc parameterisation at def pts
            defS = CalcS(this.defPts);

            // first time round we do not know the actual parameterisation at the spline points
            // because the corrected parameterisation depends on the length of the spline.
            // Hence we assume a uniform parameterisation at these points
            CalcSpline();

            // second time round we know the length, and hence know what the parameterisation
            // ought to be at the spline points. The defining point parameterisation will 
            // therefore shift slightly on the second iteration through the loop.
            s = CalcS(splPts);
            for (int i = 0; i < defPts.Length; i++)
            {
                // Replaces the chord-length parameter of each defining point with the normalised
                // arc length at its spline point on the first-pass spline, so the second pass uses
                // those values as the knots.
                defS[i] = s[defPtsIndex[i]];
            }

            // Rebuilds the spline with the shifted parameters; splPts, s, defPtsIndex and length
            // all hold second-pass values afterwards.
            CalcSpline();
        }

        /// <summary>
        /// Assign parameter values based on the normalised cumulative chord length
        /// </summary>
        private float[] CalcS(PointF[] points)
        {
            float[] returnValues = new float[points.Length];
            float[] uncorrectedS = new float[points.Length];
            uncorrectedS[0] = 0;

            for (int i = 1; i < points.Length; i++)
            {
                // Cumulative straight-line distance between consecutive defining points.
                uncorrectedS[i] = uncorrectedS[i - 1] + (float)(Math.Sqrt(Math.Pow(points[i].X - points[i - 1].X, 2) + Math.Pow(points[i].Y - points[i - 1].Y, 2)));
            }
            for (int i = 0; i < points.Length; i++)
            {
                // Normalises to 0..1 by the total chord; two coincident consecutive points give
                // equal parameters and a later divide by zero, and all points coincident gives NaN
                // here.
                returnValues[i] = uncorrectedS[i] / uncorrectedS[points.Length - 1];
            }
            return returnValues;
        }

        /// <summary>
        /// Perform the spline calculation.   Stores the spline in the splPts array
        /// </summary>
        private void CalcSpline()
        {

            // First row has no sub-diagonal term; TDMA never reads matrixA[0].
            matrixA[0] = 0;
            for (int i = 1; i < defPts.Length - 2; i++)
            {
                matrixA[i] = (defS[i + 1] - defS[i]) / 6;
            }
            for (int i = 0; i < defPts.Length - 2; i++)
            {
                matrixB[i] = (defS[i + 2] - defS[i]) / 3;
            }
            for (int i = 0; i < defPts.Length - 3; i++)
            {
                matrixC[i] = (defS[i + 2] - defS[i + 1]) / 6;
            }
            // Last row has no super-diagonal term.
            matrixC[defPts.Length - 3] = 0;

            // For each defining pt except the first and last, calculate the right hand side
            for (int i = 0; i < defPts.Length - 2; i++)
            {
                // Difference of the slopes on the two segments meeting at interior point i+1, the
                // right-hand side for the second derivative there.
                XmatrixD[i] = (defPts[i + 2].X - defPts[i + 1].X) / (defS[i + 2] - defS[i + 1])
                              - (defPts[i + 1].X - defPts[i].X) / (defS[i + 1] - defS[i]);

                YmatrixD[i] = (defPts[i + 2].Y - defPts[i + 1].Y) / (defS[i + 2] - defS[i + 1])
                              - (defPts[i + 1].Y - defPts[i].Y) / (defS[i + 1] - defS[i]);
            }

            float[] answers;

            // Solve for XDeriv at defining points using Thomas algorithm
            TDMA(matrixA, matrixB, matrixC, XmatrixD, out answers);
            // Zero second derivative at both ends gives a natural spline.
            Xderivs[0] = 0;
            for (int i = 0; i < defPts.Length - 2; i++)
            {
                Xderivs[i + 1] = answers[i];
            }
            Xderivs[defPts.Length - 1] = 0;

            // Solve for YDeriv at defining points using Thomas algorithm
            TDMA(matrixA, matrixB, matrixC, YmatrixD, out answers);
            Yderivs[0] = 0;
            for (int i = 0; i < defPts.Length - 2; i++)
            {
                Yderivs[i + 1] = answers[i];
            }
            Yderivs[defPts.Length - 1] = 0;

            int ptsSoFar = 0;

            defPtsIndex[0] = 0;
            for (int i = 0; i < defPts.Length - 2; i++)
            {
                // Each segment except the last gets an equal share of the spline points; the
                // shared end point is counted in both neighbouring segments, hence the +1.
                // Example: 21 points over 5 defining points gives 5 per segment, 4 new each.
                nSegPts[i] = ((nSplPts - 1) / (defPts.Length - 1)) + 1;
                ptsSoFar += nSegPts[i] - 1;
                defPtsIndex[i + 1] = ptsSoFar;
            }
            // The last segment takes the remainder so the total is exactly nSplPts even when
            // nSplPts-1 does not divide evenly. If the earlier segments already use too many
            // points, this count can fall below 2 and the division below fails.
            nSegPts[defPts.Length - 2] = nSplPts - ptsSoFar;
            defPtsIndex[defPts.Length - 2] = ptsSoFar;
            defPtsIndex[defPts.Length - 1] = nSplPts - 1;

            // Reset so it marks the first spline point of each segment during the fill.
            ptsSoFar = 0;

            // For each segment between defining points, calc the parameterisation
            // and coordinates of the spline points
            for (int i = 0; i < defPts.Length - 1; i++)
            {
                for (int j = 0; j < nSegPts[i]; j++)
                {
                    // Calc parameterisation of spline point
                    s[j + ptsSoFar] = defS[i] * (nSegPts[i] - 1 - j) / (nSegPts[i] - 1) +
                        defS[i + 1] * j / (nSegPts[i] - 1);

                    // Calc spline coords at pos s
                    float A = (defS[i + 1] - s[j + ptsSoFar]) / (defS[i + 1] - defS[i]);
                    float B = 1 - A;
                    // Standard cubic spline weights: A and B blend the end points linearly, C and
                    // D add the second-derivative correction, which is zero at the knots.
                    float C = (((float)Math.Pow(A, 3) - A) * (float)Math.Pow((defS[i + 1] - defS[i]), 2)) / 6;
                    float D = (((float)Math.Pow(B, 3) - B) * (float)Math.Pow((defS[i + 1] - defS[i]), 2)) / 6;

                    splPts[j + ptsSoFar] = new PointF(A * defPts[i].X + B * defPts[i + 1].X + C * Xderivs[i] + D * Xderivs[i + 1],
                                                      A * defPts[i].Y + B * defPts[i + 1].Y + C * Yderivs[i] + D * Yderivs[i + 1]);
                }
                // Step back one point so the next segment starts on this segment's last point and
                // overwrites it with the same knot.
                ptsSoFar += nSegPts[i] - 1;
            }
            length = CalcLength(splPts);
        }

        private float CalcLength(PointF[] points)
        {
            float[] returnValues = new float[points.Length];
            returnValues[0] = 0;

            for (int i = 1; i < points.Length; i++)
            {
                returnValues[i] = returnValues[i - 1] + (float)(Math.Sqrt(Math.Pow(points[i].X - points[i - 1].X, 2) + Math.Pow(points[i].Y - points[i - 1].Y, 2)));
            }
            // Returns only the final cumulative length; the intermediate values are not kept.
            return returnValues[points.Length - 1];
        }

        /// <summary>
        /// Solve for the unknowns in a tridiagonal matrix using the Thomas algorithm
        /// </summary>
        /// <param name="A">Sub-diagonal (1:n-1)</param>
        /// <param name="B">Diagonal (0:n-1)</param>
        /// <param name="C">Super-diagonal (0:n-1)</param>
        /// <param name="D">RHS of matrix equation</param>
        /// <param name="X">Solution vector; Soln to A,B,C.X = D</param>
        private void TDMA(float[] A, float[] B, float[] C, float[] D, out float[] X)
        {
            // Works on copies so the caller's coefficient and right-hand-side arrays stay
            // unchanged across the X and Y solves.
            X = new float[A.Length];
            float[] copyA = new float[A.Length];
            float[] copyB = new float[A.Length];
            float[] copyC = new float[A.Length];
            float[] copyD = new float[A.Length];

            for (int i = 0; i < A.Length; i++)
            {
                copyA[i] = A[i];
                copyB[i] = B[i];
                copyC[i] = C[i];
                copyD[i] = D[i];
            }

            // Forward sweep; no pivoting is done, so a zero diagonal or pivot gives Inf or NaN.
            copyC[0] = copyC[0] / copyB[0]; //Store B_i' coeffs in copyC
            copyD[0] = copyD[0] / copyB[0]; //Store d_i' coeffs in copyD

            for (int i = 1; i < A.Length; i++)
            {
                copyC[i] = copyC[i] / (copyB[i] - copyA[i] * copyC[i - 1]);
                copyD[i] = (copyD[i] - copyA[i] * copyD[i - 1]) / (copyB[i] - copyA[i] * copyC[i - 1]);
            }

            // Back substitution from the last unknown upward.
            X[A.Length - 1] = copyD[A.Length - 1];

            for (int i = A.Length - 2; i >= 0; i--)
            {
                X[i] = copyD[i] - copyC[i] * X[i + 1];
            }
        }

        /// <summary>
        /// Distance between two points
        /// </summary>
        internal float Dist(PointF pt1, PointF pt2)
        {
            float dist;
            dist = (float)Math.Sqrt((pt1.X - pt2.X) * (pt1.X - pt2.X) + (pt1.Y - pt2.Y) * (pt1.Y - pt2.Y));
            return dist;
        }

        /// <summary>
        /// Spline points
        /// </summary>
        public PointF[] SplPts
        {
            get { return splPts; }
        }

        /// <summary>
        /// Indexes of defining points in the SplPts set
        /// </summary>
        public int[] DefPtsIndex
        {
            get { return defPtsIndex; }
        }

        /// <summary>
        /// Length of the spline
        /// </summary>
        public float Length
        {
            get { return length; }
        }
    }
}
