// Stand-in of the native engine's Six Sigma analysis (see Engine.cs): its run draws its number of samples (a Latin
// hypercube, seed 0) of each enabled input from the distribution 017 gave it (DistributionMath's cumulative distribution,
// inverted; an input without one keeps its current value) and evaluates the outputs on its parent response surface's fit.
// Its sample set (a row a sample, a column an enabled input then an output) gives the statistics of each parameter
// (mean, standard deviation, skewness, excess kurtosis, extremes, entropy, signal-noise ratios, the probabilities and
// sigma levels of the extremes); its probability tables give a parameter's cumulative probability and sigma level at a
// value, or the value at a probability (or sigma level), on the samples' empirical distribution; a parameter's histogram
// (its samples binned) and sigma sample points (its samples with their empirical sigma levels) draw its statistics chart.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.Utils;
using Melviren.ComponentSystem;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    public partial class MetaModel
    {
        /// <summary>The last run's samples, by parameter ID.</summary>
        private Dictionary<string, double[]> _sixSigmaSamples;

        /// <summary>A Six Sigma analysis's run (LHS only: the weighted LHS is not in the stand-in); nothing is handed to the host.</summary>
        private IListCpp RunSixSigma()
        {
            if (Convert.ToInt32(get_Setting("ID_SampleGenType")) != 0) throw Unused();
            MetaModel surface = Parent as MetaModel;
            if (surface == null || surface._fits.Count == 0) throw new InvalidOperationException("The Six Sigma analysis's response surface is not fitted.");
            List<IParameterItf> inputs = Inputs();
            int n = Convert.ToInt32(get_Setting("ID_NumberSamples"));
            List<double[]> coded = Sampling.Points("LHS", inputs.Count, n, 0);
            var samples = new Dictionary<string, double[]>();
            for (int i = 0; i < inputs.Count; i++)
            {
                Distribution d = inputs[i].Distribution as Distribution;
                double current = ((IContinuousItf)inputs[i].ValueContainer).CurrentValue;
                samples[inputs[i].ID] = coded.Select(x => d == null ? current : Quantile(d, (x[i] + 1) / 2)).ToArray();
            }
            foreach (var fit in surface._fits)
                samples[fit.Key] = Enumerable.Range(0, n).Select(s => fit.Value.Evaluate(inputs.Select(p => samples[p.ID][s]).ToArray())).ToArray();
            _sixSigmaSamples = samples;
            SolveStatus = enumMMSolveStatus.eMMSOLVE_OK;
            return new VariantColl();
        }

        /// <summary>The value of a distribution at a cumulative probability (bisection on its cumulative distribution; an
        /// unbounded side widened until it holds the probability).</summary>
        private static double Quantile(Distribution d, double p)
        {
            var a = d.Attributes.Values;
            var range = DistributionMath.PdfRange(d.Type, a);
            double lo = range.Item1, hi = range.Item2, width = hi - lo;
            while (DistributionMath.Cdf(d.Type, a, lo) > p) lo -= width;
            while (DistributionMath.Cdf(d.Type, a, hi) < p) hi += width;
            for (int k = 0; k < 60; k++)
            {
                double mid = (lo + hi) / 2;
                if (DistributionMath.Cdf(d.Type, a, mid) < p) lo = mid; else hi = mid;
            }
            return (lo + hi) / 2;
        }

        /// <summary>The sample set (evaluatorAddlFlagWithoutDuplication), its statistics (E_REQUEST_STATISTICS_DATA) or a
        /// parameter's probability table (its values given, or default ones) or inverse probability table (probabilities or
        /// sigma levels given, or default ones); false for another evaluation.</summary>
        private bool EvaluateSixSigma(IEvaluationObject evaluation)
        {
            bool direct = evaluation.EvaluationType == enumEvaluatorAddlFlag.enumSixSigmaSpecifyXGetY || evaluation.EvaluationType == enumEvaluatorAddlFlag.CandidatePoint_Probability;
            bool inverse = evaluation.EvaluationType == enumEvaluatorAddlFlag.enumSixSigmaSpecifyYGetX || evaluation.EvaluationType == enumEvaluatorAddlFlag.CandidatePoint_InverseProbability;
            bool statistics = evaluation.EvaluationType == enumEvaluatorAddlFlag.E_REQUEST_STATISTICS_DATA;
            if (!direct && !inverse && !statistics && evaluation.EvaluationType != enumEvaluatorAddlFlag.evaluatorAddlFlagWithoutDuplication) return false;
            if (_sixSigmaSamples == null) throw new InvalidOperationException("The Six Sigma analysis has not run.");
            List<IParameterItf> columns = Inputs().Concat(Enumerable.Range(0, ParameterSet.Count).Select(i => ParameterSet[i])
                .Where(p => _sixSigmaSamples.ContainsKey(p.ID) && p.Access == ParameterAccess.eOutput)).ToList();
            if (evaluation.EvaluationType == enumEvaluatorAddlFlag.evaluatorAddlFlagWithoutDuplication || statistics)
            {
                DXMatrix2D matrix = new DXMatrix2D();
                int n = _sixSigmaSamples.Values.First().Length;
                matrix.Create(n, columns.Count);
                for (int c = 0; c < columns.Count; c++)
                    for (int r = 0; r < n; r++) matrix.put_Value(r + 1, c + 1, _sixSigmaSamples[columns[c].ID][r]);
                SampleSet set = new SampleSet { ParameterSet = ParameterSet, Matrix = matrix };
                if (statistics) evaluation.Statistics = set.Statistics; else evaluation.SampleSet = set;
                return true;
            }
            double[] sorted = _sixSigmaSamples[evaluation.OutputParameterID].OrderBy(v => v).ToArray();
            DXDataTable table = (DXDataTable)evaluation.DataTable;
            Func<int, int, double> given = (r, c) => c < table.DimCol && table.get_Value(r, c) is double v ? v : double.NaN;
            var rows = new List<object[]>();
            if (direct)
            {
                List<double> values = Enumerable.Range(0, table.DimRow).Select(r => given(r, 0)).Where(v => !double.IsNaN(v)).ToList();
                if (values.Count == 0) values = Enumerable.Range(0, 11).Select(k => sorted[0] + (sorted[sorted.Length - 1] - sorted[0]) * k / 10).ToList();
                foreach (double x in values)
                {
                    double p = SampleStatistics.Probability(sorted, x);
                    rows.Add(new object[] { x, p, SampleStatistics.SigmaLevel(p) });
                }
            }
            else
            {
                List<double> probabilities = Enumerable.Range(0, table.DimRow)
                    .Select(r => !double.IsNaN(given(r, 0)) ? given(r, 0) : DistributionMath.NormalCdf(given(r, 1))).Where(v => !double.IsNaN(v)).ToList();
                if (probabilities.Count == 0) probabilities = Enumerable.Range(-3, 7).Select(s => DistributionMath.NormalCdf(s)).ToList();
                foreach (double p in probabilities) rows.Add(new object[] { p, SampleStatistics.SigmaLevel(p), SampleStatistics.Quantile(sorted, p) });
            }
            table.Init(rows.Select((_, r) => r.ToString()), direct ? new[] { evaluation.OutputParameterID, "Probability", "Sigma Level" }
                : new[] { "Probability", "Sigma Level", evaluation.OutputParameterID }, rows);
            return true;
        }
    }

    /// <summary>A set of samples: a row a sample, a column a parameter (the enabled inputs, then the outputs, of its set).</summary>
    [Guid("442137aa-a22b-464c-9cb0-580b99772961")]
    [Serializable]
    public class SampleSet : ISampleSet
    {
        private IDXMatrix2D _matrix;
        private SampleStatistics _statistics;

        public object ParetoFrontMethod => throw Unused();
        public IDXMatrix2D Matrix { get => _matrix; set { _matrix = value; _statistics = null; } }
        /// <summary>A weighted LHS's samples, kept as the matrix (the stand-in draws no weights).</summary>
        public object Matrix3D { get => _matrix; set => Matrix = (IDXMatrix2D)value; }
        /// <summary>The statistics of each enabled parameter, in the set's order.</summary>
        public IDXStatistics Statistics => _statistics ?? (_statistics = new SampleStatistics(this));
        public IParameterSetItf ParameterSet { get; set; }
        public enumSampleSetType Type { get; set; }
        public int LHSWgtOpt { get; set; }
        public void GetMatrix(IDXMatrix2D matrix) => _matrix.CopyTo(matrix);

        /// <summary>A column's samples, by parameter ID.</summary>
        internal Dictionary<string, double[]> Columns()
        {
            List<IParameterItf> all = Enumerable.Range(0, ParameterSet.Count).Select(i => ParameterSet[i]).Where(p => !p.Disabled).ToList();
            List<IParameterItf> columns = all.Where(p => p.Access == ParameterAccess.eInput).Concat(all.Where(p => p.Access != ParameterAccess.eInput)).ToList();
            int rows = _matrix.get_UBound(2);
            var result = new Dictionary<string, double[]>();
            for (int c = 0; c < Math.Min(columns.Count, _matrix.get_UBound(1)); c++)
                result[columns[c].ID] = Enumerable.Range(1, rows).Select(r => _matrix.get_Value(r, c + 1)).ToArray();
            return result;
        }
    }

    /// <summary>The statistics of a sample set, by the index of a parameter among the set's enabled parameters.</summary>
    [Serializable]
    public class SampleStatistics : IDXStatistics
    {
        private readonly List<double[]> _sorted;

        internal SampleStatistics(SampleSet set)
        {
            Dictionary<string, double[]> columns = set.Columns();
            _sorted = Enumerable.Range(0, set.ParameterSet.Count).Select(i => set.ParameterSet[i]).Where(p => !p.Disabled)
                .Select(p => columns.TryGetValue(p.ID, out double[] v) ? v.OrderBy(x => x).ToArray() : new double[0]).ToList();
        }

        /// <summary>The empirical cumulative probability at x, between 1/(n+1) and n/(n+1).</summary>
        internal static double Probability(double[] sorted, double x)
        {
            int n = sorted.Length, below = 0;
            while (below < n && sorted[below] <= x) below++;
            return Math.Min(Math.Max(below, 1), n) / (n + 1.0);
        }

        /// <summary>The value at a cumulative probability, interpolated between the ordered samples (the k-th at k/(n+1)).</summary>
        internal static double Quantile(double[] sorted, double p)
        {
            int n = sorted.Length;
            double position = Math.Min(Math.Max(p * (n + 1), 1), n) - 1;
            int k = (int)Math.Floor(position);
            return k + 1 < n ? sorted[k] + (position - k) * (sorted[k + 1] - sorted[k]) : sorted[n - 1];
        }

        /// <summary>The standard normal quantile of a probability (bisection).</summary>
        internal static double SigmaLevel(double p)
        {
            double lo = -40, hi = 40;
            for (int k = 0; k < 100; k++)
            {
                double mid = (lo + hi) / 2;
                if (DistributionMath.NormalCdf(mid) < p) lo = mid; else hi = mid;
            }
            return (lo + hi) / 2;
        }

        private double Moment(int i, int order)
        {
            double mean = get_Mean(i);
            return _sorted[i].Average(x => Math.Pow(x - mean, order));
        }

        public double get_Mean(int lIndex0Based) => _sorted[lIndex0Based].Average();
        public double get_StandardDeviation(int lIndex0Based) => Statistics.StandardDeviation(_sorted[lIndex0Based]);
        public double get_Skewness(int lIndex0Based) => Moment(lIndex0Based, 3) / Math.Pow(Moment(lIndex0Based, 2), 1.5);
        /// <summary>The excess kurtosis (0 for a normal distribution).</summary>
        public double get_Kurtosis(int lIndex0Based) => Moment(lIndex0Based, 4) / Math.Pow(Moment(lIndex0Based, 2), 2) - 3;
        public double get_Min(int lIndex0Based) => _sorted[lIndex0Based][0];
        public double get_Max(int lIndex0Based) => _sorted[lIndex0Based][_sorted[lIndex0Based].Length - 1];
        /// <summary>The Shannon entropy of the samples' histogram (Sturges' number of classes).</summary>
        public double get_ShannonAbs(int lIndex0Based)
        {
            double[] x = _sorted[lIndex0Based];
            int classes = (int)Math.Ceiling(Math.Log(x.Length, 2)) + 1;
            double width = (x[x.Length - 1] - x[0]) / classes;
            if (!(width > 0)) return 0;
            return -x.GroupBy(v => Math.Min((int)((v - x[0]) / width), classes - 1))
                .Select(g => (double)g.Count() / x.Length).Sum(p => p * Math.Log(p));
        }
        public double get_SNSmall(int lIndex0Based) => -10 * Math.Log10(_sorted[lIndex0Based].Average(v => v * v));
        public double get_SNLarge(int lIndex0Based) => -10 * Math.Log10(_sorted[lIndex0Based].Average(v => 1 / (v * v)));
        public double get_SNNominal(int lIndex0Based) => 10 * Math.Log10(Math.Pow(get_Mean(lIndex0Based), 2) / Math.Pow(get_StandardDeviation(lIndex0Based), 2));
        public double get_ProbabilityMin(int lIndex0Based) => 1.0 / (_sorted[lIndex0Based].Length + 1);
        public double get_ProbabilityMax(int lIndex0Based) => 1 - get_ProbabilityMin(lIndex0Based);
        public double get_SigmaMin(int lIndex0Based) => SigmaLevel(get_ProbabilityMin(lIndex0Based));
        public double get_SigmaMax(int lIndex0Based) => SigmaLevel(get_ProbabilityMax(lIndex0Based));
        public double EvaluateQuantile(int lIndex0Based, double dblProbability) => Quantile(_sorted[lIndex0Based], dblProbability);
        public double EvaluateProbability(int lIndex0Based, double dblQuantile) => Probability(_sorted[lIndex0Based], dblQuantile);

        public int InputVariablesCount { get => throw Unused(); set => throw Unused(); }
        public int OutputVariablesCount { get => throw Unused(); set => throw Unused(); }
        public IDXMatrix2D Samples { get => throw Unused(); set => throw Unused(); }
        public void Compute(int evalType) => throw Unused();
        /// <summary>The samples binned in Sturges' number of classes of equal width (one of width 1 around a constant): a row
        /// a class, its middle and the fraction of the samples in it.</summary>
        public object get_Histogram(int lIndex0Based)
        {
            double[] x = _sorted[lIndex0Based];
            int classes = (int)Math.Ceiling(Math.Log(x.Length, 2)) + 1;
            double width = (x[x.Length - 1] - x[0]) / classes, lo = x[0];
            if (!(width > 0)) { width = 1; lo = x[0] - (classes - 1) / 2.0 - 0.5; }
            DXMatrix2D histogram = new DXMatrix2D();
            histogram.Create(classes, 2);
            for (int c = 0; c < classes; c++) histogram.put_Value(c + 1, 1, lo + (c + 0.5) * width);
            foreach (double v in x)
            {
                int c = Math.Min(Math.Max((int)((v - lo) / width), 0), classes - 1);
                histogram.put_Value(c + 1, 2, histogram.get_Value(c + 1, 2) + 1.0 / x.Length);
            }
            return histogram;
        }
        public object get_Cdf(int lIndex0Based) => throw Unused();
        public void Save(object pUnk) => throw Unused();
        public void Resume(object pUnk) => throw Unused();
        public int get_NumberOfHistogramClasses(int lIndex0Based) => throw Unused();
        public void put_NumberOfHistogramClasses(int lIndex0Based, int plHistogramClass) => throw Unused();
        public int get_NumberOfCdfPlotPoints(int lIndex0Based) => throw Unused();
        public void put_NumberOfCdfPlotPoints(int lIndex0Based, int plCdfPlotPoints) => throw Unused();
        public object get_PXTable(int lIndex0Based) => throw Unused();
        public void put_PXTable(int lIndex0Based, object pvntPXTable) => throw Unused();
        public object get_XPTable(int lIndex0Based) => throw Unused();
        public void put_XPTable(int lIndex0Based, object pvntXPTable) => throw Unused();
        public void AddQuantToTable(int lIndex0Based, double dVal) => throw Unused();
        public void DeleteFromXPTable(int lIndex0Based, IDXMatrix1D pMatrix) => throw Unused();
        public void AddProbToTable(int lIndex0Based, double dVal) => throw Unused();
        public void DeleteFromPXTable(int lIndex0Based, IDXMatrix1D pMatrix) => throw Unused();
        public void AddSigmaToTable(int lIndex0Based, double dVal) => throw Unused();
        public eCorrelationCoefficientCalculationType CorrelationCoefficientCalculationType { get => throw Unused(); set => throw Unused(); }
        public IDXMatrix2D get_SignificantStatus(int lIndex0Based) => throw Unused();
        public IDXMatrix2D get_SensitivityValues(int lIndex0Based) => throw Unused();
        public IDXMatrix2D get_NormalizedSensitivityValues(int lIndex0Based) => throw Unused();
        public double SignificantLevel { get => throw Unused(); set => throw Unused(); }
        public IDXStatisticsSettings StatisticsSettings { get => throw Unused(); set => throw Unused(); }
        public IDXMatrix2D get_SigmaSamplePoints(int lIndex0Based) => throw Unused();
        public void StopCompute() => throw Unused();
        public IParameterSetItf ParameterSet { get => throw Unused(); set => throw Unused(); }
        public IDXMatrix2D Samples3D { get => throw Unused(); set => throw Unused(); }
        public void Compute3D(int evalType) => throw Unused();
        public IDXStatisticsSettings StatisticsSettings3D { get => throw Unused(); set => throw Unused(); }
        /// <summary>The sigma levels of the second column turned into cumulative probabilities of the plot type (normal only).</summary>
        public void TransformSigma(enumCdfPlotTypes CdfPlotType, IDXMatrix2D Sigma)
        {
            if (CdfPlotType != enumCdfPlotTypes.eCDFPlotTypeGauss) throw Unused();
            for (int r = 1; r <= Sigma.get_UBound(2); r++) Sigma.put_Value(r, 2, DistributionMath.NormalCdf(Sigma.get_Value(r, 2)));
        }
        /// <summary>The samples in ascending order, each with the sigma level of its empirical probability (the k-th at k/(n+1)).</summary>
        public void GetSigmaSamplePoints(int lIndex0Based, IDXMatrix2D pMatrix)
        {
            double[] x = _sorted[lIndex0Based];
            pMatrix.Create(x.Length, 2);
            for (int k = 1; k <= x.Length; k++)
            {
                pMatrix.put_Value(k, 1, x[k - 1]);
                pMatrix.put_Value(k, 2, SigmaLevel(k / (x.Length + 1.0)));
            }
        }
        public bool CanAddQuantToTable(int lIndex0Based, double dVal) => throw Unused();
        public bool CanAddProbToTable(int lIndex0Based, double dVal) => throw Unused();
        public bool CanAddSigmaToTable(int lIndex0Based, double dVal) => throw Unused();
    }
}
