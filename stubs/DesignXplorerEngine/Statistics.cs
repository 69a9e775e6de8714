// Stand-in of the native engine's sample statistics (see Engine.cs): a sample's mean and standard deviation, whether a
// correlation's samples have converged, and the linear correlation of two samples (Pearson, or Spearman on the ranks).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    internal static class Statistics
    {
        internal static double Mean(IList<double> x) => x.Average();

        internal static double StandardDeviation(IList<double> x)
        {
            if (x.Count < 2) return 0;
            double mean = Mean(x);
            return Math.Sqrt(x.Sum(v => (v - mean) * (v - mean)) / (x.Count - 1));
        }

        /// <summary>Converged when each output's mean and standard deviation over all the samples differ from those over
        /// the samples of the check before (one check frequency fewer) by less than their accuracies, relative to the
        /// mean and the deviation; never with fewer than two checks' samples.</summary>
        internal static bool Converged(List<List<double>> outputs, int frequency, double meanAccuracy, double deviationAccuracy)
        {
            foreach (List<double> values in outputs)
            {
                if (frequency < 1 || values.Count < 2 * frequency) return false;
                List<double> before = values.Take(values.Count - frequency).ToList();
                double mean = Mean(values), deviation = StandardDeviation(values);
                if (Math.Abs(mean - Mean(before)) > meanAccuracy * Math.Abs(mean)) return false;
                if (Math.Abs(deviation - StandardDeviation(before)) > deviationAccuracy * deviation) return false;
            }
            return true;
        }

        /// <summary>The linear correlation of two samples of the same size: Pearson's of the values, or Spearman's (type 1)
        /// of their ranks (ties take their mean rank); NaN where one sample does not vary.</summary>
        internal static double Correlation(IList<double> x, IList<double> y, int type)
        {
            if (type == 1)
            {
                x = Ranks(x);
                y = Ranks(y);
            }
            double mx = Mean(x), my = Mean(y), sxy = 0, sxx = 0, syy = 0;
            for (int i = 0; i < x.Count; i++)
            {
                sxy += (x[i] - mx) * (y[i] - my);
                sxx += (x[i] - mx) * (x[i] - mx);
                syy += (y[i] - my) * (y[i] - my);
            }
            return sxx == 0 || syy == 0 ? double.NaN : sxy / Math.Sqrt(sxx * syy);
        }

        private static IList<double> Ranks(IList<double> x)
        {
            int[] order = Enumerable.Range(0, x.Count).OrderBy(i => x[i]).ToArray();
            double[] ranks = new double[x.Count];
            for (int a = 0; a < order.Length;)
            {
                int b = a;
                while (b + 1 < order.Length && x[order[b + 1]] == x[order[a]]) b++;
                for (int k = a; k <= b; k++) ranks[order[k]] = (a + b) / 2.0 + 1;
                a = b + 1;
            }
            return ranks;
        }
    }
}
