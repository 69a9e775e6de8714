// Stand-in of the native engine's goodness of fit (see Engine.cs): the measures of a response surface's fit of an output,
// its predicted values against the observed ones, in the order 017's goodness of fit table names them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    internal static class GoodnessOfFit
    {
        /// <summary>The measures' names: the table's rows.</summary>
        internal static readonly string[] Measures =
        {
            "CoefficientOfDetermination", "AdjustedCoefficientOfDetermination", "MaximumRelativeResidual", "RootMeanSquareError",
            "RelativeRootMeanSquareError", "RelativeMaximumAbsoluteError", "RelativeAverageAbsoluteError",
        };

        /// <summary>The measures of predicted against observed values, of a fit of the given number of terms: the
        /// coefficient of determination (1 - SSE/SST) and its adjusted value ((n - 1)/(n - terms) of the unexplained part);
        /// the greatest residual relative to its observed value (%); the root mean square error, and relative to the
        /// observed values (%); the greatest and mean absolute residual relative to the observed values' standard deviation
        /// (%). A ratio of nothing to nothing is 0 (a perfect fit of a constant).</summary>
        internal static double[] Of(IList<double> observed, IList<double> predicted, int terms)
        {
            int n = observed.Count;
            double mean = observed.Average();
            double[] residuals = observed.Select((y, i) => y - predicted[i]).ToArray();
            double sse = residuals.Sum(r => r * r);
            double sst = observed.Sum(y => (y - mean) * (y - mean));
            double deviation = n > 1 ? Math.Sqrt(sst / (n - 1)) : 0;
            double r2 = 1 - Ratio(sse, sst);
            return new[]
            {
                r2,
                n > terms ? 1 - (1 - r2) * (n - 1) / (n - terms) : double.NaN,
                100 * residuals.Select((r, i) => Ratio(Math.Abs(r), Math.Abs(observed[i]))).Max(),
                Math.Sqrt(sse / n),
                100 * Math.Sqrt(residuals.Select((r, i) => Math.Pow(Ratio(r, observed[i]), 2)).Sum() / n),
                100 * Ratio(residuals.Max(r => Math.Abs(r)), deviation),
                100 * Ratio(residuals.Average(r => Math.Abs(r)), deviation),
            };
        }

        private static double Ratio(double a, double b) => b != 0 ? a / b : a == 0 ? 0 : double.PositiveInfinity;
    }
}
