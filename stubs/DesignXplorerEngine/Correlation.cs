// Stand-in of the native engine's parameters correlation (see Engine.cs): over a correlation model's solved samples, the
// correlation matrix (Spearman's rank correlation, or Pearson's linear one, as the model's ID_LINEAR_CORRELATION_TYPE
// says) and the determination matrix (the coefficient of determination of a quadratic fit of one parameter on
// another), a row and a column per parameter, inputs then outputs.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    public partial class MetaModel
    {
        /// <summary>The correlation (ResponseCorrelationSensitivity) or determination (GOF_ResidualVectorsOnDPs) matrix of a
        /// correlation model in the table given; no rows before any sample is solved.</summary>
        private void CorrelationTable(IEvaluationObject evaluation)
        {
            List<IParameterItf> all = Enumerable.Range(0, ParameterSet.Count).Select(i => ParameterSet[i]).ToList();
            List<IParameterItf> parameters = Inputs().Concat(all.Where(p => p.Access == ParameterAccess.eOutput)).ToList();
            List<DesignSet> solved = ((DesignSetMgr)_context.DesignSetManager).Of(this, 0xFF).Where(s => s.IsSolved && !s.Failed).ToList();
            List<double[]> columns = parameters.Select(p => solved.Select(s => Convert.ToDouble(s.GetParameterValue(p.ID))).ToArray()).ToList();
            bool determination = evaluation.EvaluationType == enumEvaluatorAddlFlag.GOF_ResidualVectorsOnDPs;
            bool pearson = Convert.ToInt32(get_Setting("ID_LINEAR_CORRELATION_TYPE") ?? 1) == 2;
            // Spearman's correlation is Pearson's of the columns' ranks.
            List<double[]> correlated = determination || pearson ? columns : columns.Select(Ranks).ToList();
            List<string> ids = solved.Count == 0 ? new List<string>() : parameters.Select(p => p.ID).ToList();
            ((DXDataTable)evaluation.DataTable).Init(ids, parameters.Select(p => p.ID), ids.Select((_, r) => columns.Select((c, k) =>
                (object)(determination ? QuadraticDetermination(columns[r], c) : Pearson(correlated[r], correlated[k]))).ToArray()));
        }

        private static double Pearson(double[] x, double[] y)
        {
            double mx = x.Average(), my = y.Average();
            double sxy = x.Zip(y, (a, b) => (a - mx) * (b - my)).Sum(), sxx = x.Sum(a => (a - mx) * (a - mx)), syy = y.Sum(b => (b - my) * (b - my));
            return sxx == 0 || syy == 0 ? 0 : sxy / Math.Sqrt(sxx * syy);
        }

        /// <summary>The values' ranks from 1, ties given their mean rank.</summary>
        private static double[] Ranks(double[] x)
        {
            int[] order = Enumerable.Range(0, x.Length).OrderBy(i => x[i]).ToArray();
            double[] ranks = new double[x.Length];
            for (int start = 0; start < order.Length;)
            {
                int end = start;
                while (end + 1 < order.Length && x[order[end + 1]] == x[order[start]]) end++;
                for (int k = start; k <= end; k++) ranks[order[k]] = (start + end) / 2.0 + 1;
                start = end + 1;
            }
            return ranks;
        }

        /// <summary>The coefficient of determination of y fitted by a + b x + c x^2 (least squares).</summary>
        private static double QuadraticDetermination(double[] x, double[] y)
        {
            if (x.Length < 3 || x.Min() == x.Max()) return 0;
            Polynomial fit = new Polynomial(new[] { x.Min() }, new[] { x.Max() }, x.Select(v => new[] { v }).ToList(), y.ToList());
            double mean = y.Average(), total = y.Sum(v => (v - mean) * (v - mean));
            if (total == 0) return 0;
            double residual = x.Select((v, i) => Math.Pow(y[i] - fit.Evaluate(new[] { v }), 2)).Sum();
            return Math.Max(0, 1 - residual / total);
        }
    }
}
