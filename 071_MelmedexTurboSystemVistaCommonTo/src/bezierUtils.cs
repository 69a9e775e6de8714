using System;
using System.Drawing;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    /// <summary>
    /// A utility class for creation and manipulation of Bezier curves
    /// </summary>
    public class BezierUtils
    {
        /// <summary>
        /// Calculate the t parameterg value of a cubic bezier curve at a point on the curve (Old method)
        /// </summary>
        /// <param name="cp">Bezier control points</param>
        /// <param name="p">Point on Bezier curve</param>
        /// <returns>The bezier t value</returns>
        public static double OldBezier_t(PointF[] cp, PointF p)
        {
            // The point is solved in closed form by crossing with the cubic coefficient vector,
            // which cancels the t^3 term and leaves a quadratic a t^2 + b t + c = 0.
            double a = 3.0 * (cp[2].X - 2.0 * cp[1].X + cp[0].X) * (cp[3].Y - 3.0 * cp[2].Y + 3.0 * cp[1].Y - cp[0].Y) - 3.0 * (cp[2].Y - 2.0 * cp[1].Y + cp[0].Y) * (cp[3].X - 3.0 * cp[2].X + 3.0 * cp[1].X - cp[0].X);
            double b = 3.0 * (cp[1].X - cp[0].X) * (cp[3].Y - 3.0 * cp[2].Y + 3.0 * cp[1].Y - cp[0].Y) - 3.0 * (cp[1].Y - cp[0].Y) * (cp[3].X - 3.0 * cp[2].X + 3.0 * cp[1].X - cp[0].X);
            double c = (cp[0].X - p.X) * (cp[3].Y - 3.0 * cp[2].Y + 3.0 * cp[1].Y - cp[0].Y) - (cp[0].Y - p.Y) * (cp[3].X - 3.0 * cp[2].X + 3.0 * cp[1].X - cp[0].X);
            // Both quadratic roots are tried; a negative discriminant gives NaN, and a = 0 divides
            // by zero.
            double test1 = (-b + Math.Sqrt(b * b - 4.0 * a * c)) / (2.0 * a);
            double test2 = (-b - Math.Sqrt(b * b - 4.0 * a * c)) / (2.0 * a);
            double parVal;
            //Verify the correct t value
            PointF pt1 = BezierPt(cp, test1);
            PointF pt2 = BezierPt(cp, test2);
            // The root whose curve point lies closer to p wins, because the quadratic can admit a
            // root that is not on the segment.
            if (Dist(pt1, p) < Dist(pt2, p))
            {
                parVal = test1;
            }
            else
            {
                parVal = test2;
            }
            return parVal;
        }

        /// <summary>
        /// Calculate the t parameterg value of a cubic bezier curve at a point on the curve
        /// </summary>
        /// <param name="cp">Bezier control points</param>
        /// <param name="p">Point on Bezier curve</param>
        /// <returns>The bezier t value</returns>
        public static double Bezier_t(PointF[] cp, PointF p)
        {
            double eps = 0.0001;

            //Check end points
            if (Dist(cp[0], p) < eps)
            {
                return 0.0;
            }
            else if (Dist(cp[cp.Length - 1], p) < eps)
            {
                return 1.0;
            }
            //Newton solver for Bezier t
            double F0, F2,t_eval ;
            double t_start = 0.0;
            double t_end = 1.0;
            // The total length L only normalises the distance derivative; it does not change the
            // sign used to bisect.
            double L = Length(cp, 0.0, 1.0);
            double del = 0.001;
            for (int i = 0; i < 100; i++)
            {
                //F0
                F0 = (Dist(p, BezierPt(cp, t_start + del)) - Dist(p, BezierPt(cp, t_start - del))) / (L * 2.0 * del);
                //F2
                t_eval = 0.5 *(t_start + t_end);
                F2 = (Dist(p, BezierPt(cp, t_eval + del)) - Dist(p, BezierPt(cp, t_eval - del))) / (L * 2.0 * del);
                // This is a bisection on the sign of d(dist)/dt, although the comment above calls
                // it Newton; 100 halvings give far more resolution than eps needs.
                if (t_eval < eps)
                {
                    return 0.0;
                }
                else if (t_eval > (1.0 - eps))
                {
                    return 1.0;
                }
                else if (Math.Abs(F2) < eps)
                {
                    return t_eval;
                }
                else if ((F0 * F2) > 0.0)
                {
                    t_start = t_eval;
                }
                else
                {
                    t_end = t_eval;
                }
            }
            throw new ApplicationException("Error calculating Bezier parameter at specified point");

        }

        /// <summary>
        /// Calc the Bezier t value at a specified user meridional length
        /// </summary>
        /// <param name="ctrlPts">Bezier control points</param>
        /// <param name="userFrac">user meridional fraction</param>
        /// <returns>The bezier t parameter</returns>
        public static double Bezier_t(PointF[] ctrlPts, double userFrac)
        {
            double eps = 0.0001;
            if (userFrac < eps) { return 0.0; }
            if (userFrac > (1.0 - eps)) { return 1.0; }
            double t_start = 0.0;
            double t_end = 1.0;
            double t_eval, Mtest;
            double L = Length(ctrlPts, 0.0, 1.0);
            for (int i = 0; i < 100; i++)
            {
                t_eval = 0.5 * (t_start + t_end);
                // Bisection on arc length fraction; every step measures length with 300 segments,
                // so the cost is about 300 evaluations per iteration.
                Mtest = Length(ctrlPts, 0.0, t_eval) / L;
                if (t_eval < eps) { return 0.0; }
                if (t_eval > (1.0 - eps)) { return 1.0; }
                // Tolerance is on the length fraction, not on t; e.g. userFrac 0.5 stops once
                // Mtest is within 0.0001 of it.
                if (Math.Abs(userFrac - Mtest) < eps) { return t_eval; }
                if (Mtest < userFrac)
                {
                    t_start = t_eval;
                }
                else
                {
                    t_end = t_eval;
                }
            }
            throw new ApplicationException("Error calculating Bezier parameter at specified %M");

        }

        /// <summary>
        /// Calc the X location of a Bezier line at a certain Y
        /// </summary>
        /// <param name="ctrlPts">Bezier control points</param>
        /// <param name="y">The y location</param>
        /// <returns>The x location along the bezier line at the input y</returns>
        public static double Bezier_x(PointF[] ctrlPts, double y)
        {
            //Newton Raphson
            double t;
            double t_test;
            double y_test;
            t = 0.5;
            double eps = 0.0001;
            for (int i = 0; i < 100; i++)
            {
                PointF pt = BezierPt(ctrlPts, t);
                y_test = pt.Y;
                // The relative error divides by y; at y = 0 the absolute error is used instead.
                if ((y == 0.0 ? Math.Abs(y - y_test) : Math.Abs(y - y_test) / y) < eps)
                {
                    return BezierPt(ctrlPts, t).X;
                }

                double grad = Bezier_dydt(ctrlPts, t);
                //Prevent divide by zero
                if (Math.Abs(grad) < 0.0000000001)
                {
                    // Keeps the gradient's sign and raises its magnitude to 1e-10; a gradient of
                    // exactly 0 gives NaN, because 0/0 is NaN.
                    grad = 0.0000000001 * grad / Math.Abs(grad);
                }
                // The Newton step is not clamped, so t can leave 0 to 1 and evaluate the
                // polynomial outside the curve.
                t = t + (y - y_test) / grad;
            }
            throw new ApplicationException("Error calculating X coordinate of Bezier curve at the specified Y");
        }

        /// <summary>
        /// Gradient of a Bezier curve at a specified t value
        /// </summary>
        /// <param name="ctrlPts">Bezier control points</param>
        /// <param name="t">t value</param>
        /// <returns></returns>
        private static double Bezier_dydt(PointF[] ctrlPts, double t)
        {
            double dt = 0.001;
            PointF pt = BezierPt(ctrlPts, t+dt);
            double ymid = pt.Y;
            PointF pt2 = BezierPt(ctrlPts, t-dt);
            double ystart = pt2.Y;
            double grad = (ymid - ystart) / (2.0 * dt);
            return grad;
        }


        /// <summary>
        /// Calculates the x coordinate on the specified bezier curve for a given y-coordinate
        /// </summary>
        /// <param name="ctrlPts">control polygon</param>
        /// <param name="y">y-coordinate to find corresponding x-location of</param>
        /// <returns>X-coordinate</returns>
        public static float Bezier_CalcX(PointF[] ctrlPts, float y)
        {
            double h = 0.001;
            double t = 0.5;
            double t0;            
            double g;
            double err = 1.0;
            double x;
            int i = 0;
            while (err > (1e-6))
            {
                t0 = t;
                g = (f(ctrlPts, y, t + h) - f(ctrlPts, y, t - h)) / (2.0 * h);
                // A fixed-point iteration on t = f(t), accelerated with the secant-like slope g;
                // it is limited to 100 passes.
                t = (t * g - f(ctrlPts, y, t)) / (g - 1.0);
                err = Math.Abs(t - t0);
                i += 1;
                if (i > 100)
                {
                    throw new ApplicationException("Error calculating leading edge locations Calculation unconverged.");
                }
            }
            // The cubic form is written out, so only the first four control points are used,
            // unlike BezierPt.
            x = ctrlPts[0].X * (1.0 - t) * (1.0 - t) * (1.0 - t) + 3.0 * ctrlPts[1].X * (1.0 - t) * (1.0 - t) * t + 3.0 * ctrlPts[2].X * (1.0 - t) * t * t + ctrlPts[3].X * t * t * t;
            return (float)x;
        }
        private static double f(PointF[] ctrlPts, float y, double  t)
        {
            // This rearranges the cubic's Y equation to isolate t; it uses only four control
            // points and fails where the denominator is 0.
            return (y - ctrlPts[0].Y * (1.0 - t) * (1.0 - t) * (1.0 - t)) / (3.0 * ctrlPts[1].Y * (1.0 - t) * (1.0 - t) + 3.0 * ctrlPts[2].Y * (1.0 - t) *t  + ctrlPts[3].Y * t * t);
        }

        /// <summary>
        /// Calculate the length of a Bezier line segment between two t values
        /// </summary>
        /// <param name="ctrlPts">Bezier control points</param>
        /// <param name="t_start">Start t location</param>
        /// <param name="t_end">End t location</param>
        /// <returns>Bezier distance</returns>
        public static double Length(PointF[] ctrlPts, double t_start, double t_end)
        {
            double t, dt, length;
            PointF pt1, pt2;
            int nSegs = 300;
            t = t_start;
            // Chord length over 300 equal t steps; this always comes in slightly under the true
            // arc length.
            dt = (t_end - t_start) / (double)nSegs;
            length = 0.0;
            for (int i = 0; i < nSegs; i++)
            {
                pt1 = BezierPt(ctrlPts, t);
                pt2 = BezierPt(ctrlPts, t + dt);
                length += Dist(pt1, pt2);
                t = t + dt;
            }
            return length;
        }

        /// <summary>
        /// Convert bspline control polygon to Bezier control polygon
        /// </summary>
        /// <param name="P">control polygon array</param>
        /// <returns>control polygon array</returns>
        public static PointF[] Bezier_ctrl(PointF[] P)
        {
            //Create knot vector
            int n = P.Length - 1;
            double[] knot = new double[n + 1];
            knot[0] = 0.0;
            // Chord-length parameterisation; e.g. spacings 1, 1 and 2 give knots 0, 0.25, 0.5 and
            // 1.
            for (int i = 0; i < (n); i++)
            {
                knot[i + 1] = knot[i] + Dist(P[i], P[i + 1]);
            }
            // This normalises by the total chord length; a polygon whose points all coincide
            // divides by zero.
            for (int i = 0; i < (n); i++)
            {
                knot[i + 1] = knot[i + 1] / knot[n];
            }

            //Calculate other control points   
            PointF[] b = new PointF[n + 1];
            b[0] = new PointF(P[0].X, P[0].Y);
            b[n] = new PointF(P[n].X, P[n].Y);

            // The end points stay fixed, so only the n-1 interior Bezier points are unknowns;
            // fewer than 3 points leaves an empty system.
            double[,] A = new double[n - 1, n - 1];
            double[] bx = new double[n - 1];
            double[] by = new double[n - 1];

            for (int i = 0; i < n - 1; i++)
            {
                for (int j = 0; j < n - 1; j++)
                {
                    A[i, j] = Bernstein(n, j + 1, knot[i + 1]);
                }
                // The end-point contributions move to the right-hand side so that the curve passes
                // through each P at its knot.
                bx[i] = P[i + 1].X - P[0].X * Bernstein(n, 0, knot[i + 1]) - P[n].X * Bernstein(n, n, knot[i + 1]);
                by[i] = P[i + 1].Y - P[0].Y * Bernstein(n, 0, knot[i + 1]) - P[n].Y * Bernstein(n, n, knot[i + 1]);
            }
            double[] xint = new double[n - 1];
            double[] yint = new double[n - 1];
            xint = Gauss(A, bx);
            yint = Gauss(A, by);
            for (int i = 0; i < n - 1; i++)
            {
                b[i + 1].X = (float)xint[i];
                b[i + 1].Y = (float)yint[i];
            }

            return b;
        }

        /// <summary>
        /// Convert Bezier control polygon to Bspline control polygon
        /// </summary>
        /// <param name="ctrlBez">Bezier control polygon array</param>
        /// <returns>Bspline control polygon array</returns>
        public static PointF[] BezierToBspline(PointF[] ctrlBez)
        {
            //Bezier parameters
            int n = ctrlBez.Length;
            PointF[] ctrlBspline = new PointF[n];
            double[,] basis = new double[n, n];
            double[] b_x = new double[n];
            double[] b_y = new double[n];
            double t = 0.0;
            double[] N;
            //Carry out least squares fitting
            for (int i = 0; i < n; i++)
            {
                // Samples at n evenly spaced t values, which gives a square system that
                // interpolates exactly rather than fitting by least squares.
                t = (double)i / ((double)(n - 1));
                // Basis returns five functions, so this only works when ctrlBez has five points;
                // other sizes go out of range or leave columns zero.
                N = Basis(t);
                for (int j = 0; j < n; j++)
                {
                    basis[i, j] = N[j];
                }
                b_x[i] = BezierPt(ctrlBez, t).X;
                b_y[i] = BezierPt(ctrlBez, t).Y;
            }
            double[] x = Gauss(basis, b_x);
            double[] y = Gauss(basis, b_y);
            for (int j = 0; j < n; j++)
            {
                ctrlBspline[j] = new PointF((float)x[j], (float)y[j]);
            }
            return ctrlBspline;
        }

        /// <summary>
        /// Gaussian reduction for solving system of linear equations
        /// </summary>
        /// <param name="a">n x n matrix</param>
        /// <param name="b">n x 1 column vector</param>
        /// <returns></returns>
        public static double[] Gauss(double[,] a, double[] b)
        {
            //Dimensions of the arrays
            int n = a.GetLength(0);
            double[,] A = new double[n, n];
            double[] B = new double[n];
            //Initialize variables
            double[] x = new double[n];
            double m = 0.0;
            double s = 0.0;

            //Copy input arrays into working arrays
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    A[i, j] = a[i, j];
                }
                B[i] = b[i];
            }
            //Do the reduction
            for (int i = 0; i < (n - 1); i++)
            {
                // No pivoting is done, so a zero diagonal entry gives infinity or NaN.
                for (int j = i + 1; j < n; j++)
                {
                    m = (A[j, i] / A[i, i]);
                    for (int k = i; k < n; k++)
                    {
                        A[j, k] = A[j, k] - m * A[i, k];
                    }
                    B[j] = B[j] - m * B[i];
                }
            }
            //Backward substitution
            x[n - 1] = B[n - 1] / A[n - 1, n - 1];
            for (int i = n - 2; i > -1; i--)
            {
                s = 0.0;
                for (int j = i + 1; j < n; j++)
                {
                    s = s + A[i, j] * x[j];
                }
                x[i] = (B[i] - s) / A[i, i];
            }
            return x;
        }

        /// <summary>
        /// Mprime at TE of a Bezier camber line
        /// </summary>
        /// <param name="ctrlPts">Bezier control polygon array</param>
        /// <param name="t_start">Start t parameter</param>
        /// <param name="t_end">End t parameter</param>
        /// <returns>Mprime value</returns>
        public static double MprimeTE(PointF[] ctrlPts, double t_start, double t_end)
        {
            double t, dt, mprimeTE;
            PointF pt1, pt2;
            int nSegs = 300;
            t = t_start;
            dt = (t_end - t_start) / (double)nSegs;
            mprimeTE = 0.0;
            for (int i = 0; i < nSegs; i++)
            {
                pt1 = BezierPt(ctrlPts, t);
                pt2 = BezierPt(ctrlPts, t + dt);
                // Integrates ds / r with the trapezoid rule, taking Y as radius; Y must not be 0
                // anywhere on the curve.
                mprimeTE += Dist(pt1, pt2) * 0.5 * (1.0 / pt1.Y + 1.0 / pt2.Y);
                t = t + dt;
            }
            return mprimeTE;
        }

        /// <summary>
        /// theta at TE of a Bezier camber line
        /// </summary>
        /// <param name="ctrlPts">Bezier control polygon array</param>
        /// <param name="mprimeTE">m' (normalized) at TE</param>
        /// <param name="thetaLE">theta at LE</param>
        /// <returns>theta value</returns>
        public static double ThetaTE(PointF[] ctrlPts, double mprimeTE, double thetaLE)
        {
            double t, dt, thetaTE;
            PointF pt1, pt2;
            int nSegs = 300;
            //Convert angle coordinates to rad
            int n = ctrlPts.Length - 1;
            PointF[] ctrlPtsAdef = new PointF[n + 1];
            for (int i = 0; i < (n + 1); i++)
            {
                // X is rescaled so the last control point sits at mprimeTE, and Y goes from
                // degrees to radians.
                ctrlPtsAdef[i] = new PointF((ctrlPts[i].X * (float)mprimeTE / ctrlPts[n].X), ctrlPts[i].Y * (float)Math.PI / 180.0f);
            }
            t = 0.0;
            dt = 1.0 / (double)nSegs;
            thetaTE = thetaLE * Math.PI / 180.0;
            for (int i = 0; i < nSegs; i++)
            {
                pt1 = BezierPt(ctrlPtsAdef, t);
                pt2 = BezierPt(ctrlPtsAdef, t + dt);
                // The same forward Euler theta rule as adef, dtheta = tan(beta) * dm', which keeps
                // the two results comparable.
                thetaTE += (pt2.X - pt1.X) * Math.Tan(pt1.Y);
                t = t + dt;
            }
            return thetaTE * 180 / Math.PI;
        }


        #region Old methods
        /// <summary>
        /// Calculate a normalized Bezier point's x and y coordinsates at a given 't'
        /// </summary>
        /// <param name="cp">Control point array</param>
        /// <param name="t">parameter</param>
        /// <returns>point</returns>
        public static PointF OldBezierPt(PointF[] ctrlPts, double t)
        {
            double x = ctrlPts[0].X * (1.0 - t) * (1.0 - t) * (1.0 - t) + ctrlPts[1].X * 3.0 * (1.0 - t) * (1.0 - t) * t + ctrlPts[2].X * 3.0 * (1.0 - t) * t * t + ctrlPts[3].X * t * t * t;
            double y = ctrlPts[0].Y * (1.0 - t) * (1.0 - t) * (1.0 - t) + ctrlPts[1].Y * 3.0 * (1.0 - t) * (1.0 - t) * t + ctrlPts[2].Y * 3.0 * (1.0 - t) * t * t + ctrlPts[3].Y * t * t * t;
            return new PointF((float)x, (float)y);
        }

        #endregion

        #region Verified 07/08/2008
        /// <summary>
        /// Calculate a normalized Bezier point's x and y coordinsates at a given 't'
        /// </summary>
        /// <param name="cp">Control point array</param>
        /// <param name="t">parameter</param>
        /// <returns>point</returns>
        public static PointF BezierPt(PointF[] ctrlPts, double t)
        {
            int N = ctrlPts.Length - 1;
            double x, y;
            x = 0.0;
            y = 0.0;
            for (int i = 0; i < (N + 1); i++)
            {
                x += ctrlPts[i].X * Bernstein(N, i, t);
                y += ctrlPts[i].Y * Bernstein(N, i, t);
            }
            return new PointF((float)x, (float)y);
        }
        /// <summary>
        /// Calculate the Bernstein ploynomial multiplier
        /// </summary>
        /// <param name="n">Degree of the polynomial</param>
        /// <param name="i">Bernstein index i</param>
        /// <param name="t"><i>t</i> parameter</param>
        /// <returns>Bernstein polynomial multiplier</returns>
        public static double Bernstein(int n, int i, double t)
        {
            // Math.Pow(0, 0) is 1, so the end terms stay correct at t = 0 and t = 1.
            return (BinomialCoeff(n, i) * Math.Pow(t, i) * Math.Pow(1.0 - t, n - i));
        }
        /// <summary>
        /// Calculate the binomial coefficient
        /// </summary>
        /// <param name="N">Bezier curve degree (usually Bezier curve degree minus 1)</param>
        /// <param name="K">Index of coefficient</param>
        /// <returns>Binomial coefficient</returns>
        public static int BinomialCoeff(int N, int K)
        {
            // Uses the symmetry C(N,K) = C(N,N-K) and loops over the smaller side; e.g. C(4,1)
            // gives 4/1 = 4.
            int n = Math.Max(K, N - K);
            double MELVIREN = 1.0;
            for (int i = 0; i < (N - n); i++)
            {
                // The product is formed in double and truncated to int, so rounding error can drop
                // a value to one below the exact integer.
                MELVIREN *= ((double)(N - i) / (double)(N - n - i));
            }
            return (int)MELVIREN;
        }
        /// <summary>
        /// Calc basis function array on a clamped uniform knot vector on [0 to 1) for a degree 3 Bspline and number_of_control_points = 9
        /// </summary>
        /// <param name="t">t parameter (0 - 1)</param>
        /// <returns>n control point vector</returns>
        public static double[] Basis(double t)
        {
            // Nine knots and cubic order give five basis functions, despite what the summary says;
            // the interior knot 0.5 splits the curve in two spans.
            double[] UK = { 0.0, 0.0, 0.0, 0.0, 0.50, 1.0, 1.0, 1.0, 1.0 };
            int i, j, k, l;
            double[] b0 = new double[8];
            double[] b1 = new double[7];
            double[] b2 = new double[6];
            double[] b3 = new double[5];
            //Calc. zero order functions
            for (i = 0; i < b0.Length; i++)
            {
                if (UK[i] == UK[i + 1])
                {
                    b0[i] = 0.0;
                }
                else if ((t >= UK[i]) && (t < UK[i + 1]))
                {
                    b0[i] = 1.0;
                }
                else if ((t == UK[i + 1]) && (UK[i + 1] == UK[UK.Length - 1]))
                {
                    b0[i] = 1.0;
                }
                else
                {
                    b0[i] = 0.0;
                }
            }
            //Calc. first order basis
            for (j = 0; j < b1.Length; j++)
            {
                // Each branch avoids dividing by a zero-width span that repeated knots would
                // create, by using 0 for that term.
                if (UK[j] == UK[j + 2])
                {
                    b1[j] = 0.0;
                }
                else if (UK[j + 1] == UK[j])
                {
                    b1[j] = (UK[j + 2] - t) * b0[j + 1] / (UK[j + 2] - UK[j + 1]);
                }
                else if (UK[j + 2] == UK[j + 1])
                {
                    b1[j] = (t - UK[j]) * b0[j] / (UK[j + 1] - UK[j]);
                }
                else
                {
                    b1[j] = (t - UK[j]) * b0[j] / (UK[j + 1] - UK[j]) + (UK[j + 2] - t) * b0[j + 1] / (UK[j + 2] - UK[j + 1]);
                }
            }
            //Calc. second order basis
            for (k = 0; k < b2.Length; k++)
            {
                if (UK[k] == UK[k + 3])
                {
                    b2[k] = 0.0;
                }
                else if (UK[k + 2] == UK[k])
                {
                    b2[k] = (UK[k + 3] - t) * b1[k + 1] / (UK[k + 3] - UK[k + 1]);
                }
                else if (UK[k + 3] == UK[k + 1])
                {
                    b2[k] = (t - UK[k]) * b1[k] / (UK[k + 2] - UK[k]);
                }
                else
                {
                    b2[k] = (t - UK[k]) * b1[k] / (UK[k + 2] - UK[k]) + (UK[k + 3] - t) * b1[k + 1] / (UK[k + 3] - UK[k + 1]);
                }
            }
            //Calc. third order basis (basis fucntion array)
            for (l = 0; l < b3.Length; l++)
            {
                if (UK[l] == UK[l + 4])
                {
                    b3[l] = 0.0;
                }
                else if (UK[l + 3] == UK[l])
                {
                    b3[l] = (UK[l + 4] - t) * b2[l + 1] / (UK[l + 4] - UK[l + 1]);
                }
                else if (UK[l + 4] == UK[l + 1])
                {
                    b3[l] = (t - UK[l]) * b2[l] / (UK[l + 3] - UK[l]);
                }
                else
                {
                    b3[l] = (t - UK[l]) * b2[l] / (UK[l + 3] - UK[l]) + (UK[l + 4] - t) * b2[l + 1] / (UK[l + 4] - UK[l + 1]);
                }
            }
            return b3;
        }

        #endregion
        
        #region Utility
        /// <summary>
        /// The derivative with respect to t of a Bezier curve
        /// </summary>
        /// <param name="ctrlPts"> Bezier control points</param>
        /// <param name="t"><i>t</i> parameter</param>
        /// <returns>Derivative of Bezier curve at <i>t</i></returns>
        public static PointF BezierGrad(PointF[] ctrlPts, double t)
        {
            double x = 0.0; double y = 0.0;
            int N = ctrlPts.Length - 1;
            for (int i = 0; i < N; i++)
            {
                x += N * (ctrlPts[i + 1].X - ctrlPts[i].X) * BinomialCoeff((N - 1), (i)) * Math.Pow(t, i) * Math.Pow((1.0 - t), (double)(N - 1 - i));
                y += N * (ctrlPts[i + 1].Y - ctrlPts[i].Y) * BinomialCoeff((N - 1), (i)) * Math.Pow(t, i) * Math.Pow((1.0 - t), (double)(N - 1 - i));
            }
            return new PointF((float)x, (float)y);
        }
        /// <summary>
        /// Distance between 2 points
        /// </summary>
        /// <param name="pt1">Location 1</param>
        /// <param name="pt2">Location 2</param>
        /// <returns>Distance</returns>
        public static double Dist(PointF pt1, PointF pt2)
        {
            return Math.Sqrt((pt1.X - pt2.X) * (pt1.X - pt2.X) + (pt1.Y - pt2.Y) * (pt1.Y - pt2.Y));
        }

        #endregion
    }



}
