// Stand-in of the native engine's response surface fitting (see Engine.cs): whatever fitting type is asked, each output
// is a least-squares polynomial of the inputs (full second order: constant, linear, squares and cross products; the
// inputs scaled to -1..1 on their ranges), fitted on the parent model's solved design points.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    [Serializable]
    internal class Polynomial
    {
        private readonly double[] _lower, _upper, _coefficients;

        /// <summary>The number of terms of a full second order polynomial of n inputs (the least number of points to fit it).</summary>
        internal static int Terms(int inputs) => (inputs + 1) * (inputs + 2) / 2;

        internal Polynomial(double[] lower, double[] upper, IList<double[]> points, IList<double> values)
        {
            _lower = lower;
            _upper = upper;
            int m = Terms(lower.Length);
            double[,] normal = new double[m, m + 1];
            for (int p = 0; p < points.Count; p++)
            {
                double[] row = Row(points[p]);
                for (int i = 0; i < m; i++)
                {
                    for (int j = 0; j < m; j++) normal[i, j] += row[i] * row[j];
                    normal[i, m] += row[i] * values[p];
                }
            }
            _coefficients = Solve(normal, m);
        }

        /// <summary>The inputs' ranges and the coefficients, in the order of the terms (see Row).</summary>
        internal double[] Lower => _lower;
        internal double[] Upper => _upper;
        internal double[] Coefficients => _coefficients;

        internal double Evaluate(double[] x) => Row(x).Zip(_coefficients, (a, b) => a * b).Sum();

        private double[] Row(double[] x)
        {
            double[] z = x.Select((v, i) => _upper[i] > _lower[i] ? (2 * v - _lower[i] - _upper[i]) / (_upper[i] - _lower[i]) : 0).ToArray();
            var row = new List<double> { 1 };
            row.AddRange(z);
            for (int i = 0; i < z.Length; i++)
                for (int j = i; j < z.Length; j++) row.Add(z[i] * z[j]);
            return row.ToArray();
        }

        /// <summary>Gaussian elimination with partial pivoting; a term the points do not determine gets 0.</summary>
        private static double[] Solve(double[,] a, int m)
        {
            double scale = 0;
            for (int i = 0; i < m; i++) scale = Math.Max(scale, Math.Abs(a[i, i]));
            int[] pivotOf = Enumerable.Repeat(-1, m).ToArray();
            int r = 0;
            for (int c = 0; c < m && r < m; c++)
            {
                int best = r;
                for (int i = r + 1; i < m; i++) if (Math.Abs(a[i, c]) > Math.Abs(a[best, c])) best = i;
                if (Math.Abs(a[best, c]) <= 1e-12 * Math.Max(scale, 1e-300)) continue;
                for (int j = 0; j <= m; j++) { double t = a[r, j]; a[r, j] = a[best, j]; a[best, j] = t; }
                for (int i = 0; i < m; i++)
                {
                    if (i == r) continue;
                    double f = a[i, c] / a[r, c];
                    for (int j = c; j <= m; j++) a[i, j] -= f * a[r, j];
                }
                pivotOf[c] = r++;
            }
            return Enumerable.Range(0, m).Select(c => pivotOf[c] < 0 ? 0 : a[pivotOf[c], m] / a[pivotOf[c], c]).ToArray();
        }
    }
}
