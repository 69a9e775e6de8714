// Stand-in of the native engine's design of experiments (see Engine.cs): the points of a DOE in coded coordinates
// (-1 the input's lower bound, 1 its upper bound), by the DOE's method: central composite (center, axial points on the
// bounds, factorial points inside at 1/alpha of a rotatable design), Box-Behnken (center, then each pair of inputs at
// their bounds), else a Latin hypercube of the asked number of samples from the DOE's seed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    internal static class Sampling
    {
        internal static List<double[]> Points(string method, int inputs, int samples, int seed)
        {
            var points = new List<double[]>();
            if (inputs == 0) return points;
            method = method ?? "";
            if (method.Contains("CCD"))
            {
                points.Add(new double[inputs]);
                for (int i = 0; i < inputs; i++)
                    foreach (double side in new[] { -1.0, 1.0 }) points.Add(Axis(inputs, i, side));
                double alpha = Math.Pow(Math.Pow(2, inputs), 0.25);
                for (int corner = 0; corner < 1 << inputs; corner++)
                    points.Add(Enumerable.Range(0, inputs).Select(i => ((corner >> i & 1) == 0 ? -1 : 1) / alpha).ToArray());
            }
            else if (method.Contains("BBD") && inputs > 1)
            {
                points.Add(new double[inputs]);
                for (int i = 0; i < inputs; i++)
                    for (int j = i + 1; j < inputs; j++)
                        foreach (double a in new[] { -1.0, 1.0 })
                            foreach (double b in new[] { -1.0, 1.0 })
                            {
                                double[] p = new double[inputs];
                                p[i] = a;
                                p[j] = b;
                                points.Add(p);
                            }
            }
            else
            {
                Random random = new Random(seed);
                int n = Math.Max(samples, 1);
                List<int>[] strata = Enumerable.Range(0, inputs).Select(_ => Enumerable.Range(0, n).OrderBy(__ => random.Next()).ToList()).ToArray();
                for (int s = 0; s < n; s++)
                    points.Add(Enumerable.Range(0, inputs).Select(i => (strata[i][s] + random.NextDouble()) / n * 2 - 1).ToArray());
            }
            return points;
        }

        private static double[] Axis(int inputs, int axis, double side)
        {
            double[] p = new double[inputs];
            p[axis] = side;
            return p;
        }
    }
}
