// Stand-in of the native engine's sample statistics (see Engine.cs): a sample's mean and standard deviation, and whether a
// correlation's samples have converged.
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
    }
}
