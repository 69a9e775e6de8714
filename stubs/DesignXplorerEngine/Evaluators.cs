// Stand-in of the native engine's evaluation manager (see Engine.cs): a context's response surface evaluators, of which
// 017 asks the advanced goodness of fit of an output (the fit's terms and coefficients and its measures, as text or HTML).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Melmedex.DesignXplorer.EvaluationManager;
using Melmedex.DesignXplorer.MetaModelManager;
using Melmedex.DesignXplorer.ParameterManager;
using Melmedex.DesignXplorer.SessionManager;
using Melmedex.DesignXplorer.Utils;
using static Melmedex.Stubs.DesignXplorerEngine.Engine;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    /// <summary>A context's evaluators, by name: "ResponseSurface" and a model's ID is that model's fit.</summary>
    public class EvaluationMgr : IDXEvaluationMgr
    {
        private readonly IDXContext _context;

        internal EvaluationMgr(IDXContext context) { _context = context; }

        public IDXEvaluator get_Evaluator(string name, string repositoryId, enumEvalCreateOptions options)
        {
            const string prefix = "ResponseSurface";
            MetaModel model = name.StartsWith(prefix, StringComparison.Ordinal)
                ? _context.MetaModelManager.get_MetaModel(name.Substring(prefix.Length)) as MetaModel : null;
            if (model == null) throw new ArgumentException("The context has no evaluator " + name + ".");
            return new ResponseSurfaceEvaluator(model);
        }
    }

    /// <summary>A response surface's evaluator: its goodness of fit report.</summary>
    public class ResponseSurfaceEvaluator : IDXEvaluator
    {
        private readonly MetaModel _model;

        internal ResponseSurfaceEvaluator(MetaModel model) { _model = model; }

        /// <summary>The advanced goodness of fit of the output whose ID is the evaluation data: plain text where the
        /// additional flags are 0, else HTML; none for an output the surface has no fit of.</summary>
        public IDXGOF get_GOF(int lFlags, int lAddlFlags, object vtEvalData, IEvaluationObject pInVal)
        {
            string text = _model.AdvancedGoodnessOfFit((string)vtEvalData, lAddlFlags != 0);
            return text == null ? null : new GoodnessOfFitReport(text);
        }

        public IEvaluationObject Evaluate(int lFlags, int lAddlFlags, object vtEvalData, IEvaluationObject pInVal) => throw Unused();
        public void Init(int flags, object vtInitData) => throw Unused();
        public void Clear() => throw Unused();
        public string Export(int lFormat, int lFlags) => throw Unused();
        public IDXAdaptiveModeling AdaptiveModelingInterface => throw Unused();
        public IDXSettings CurrentParameterValues { set => throw Unused(); }
        public void Stop() => throw Unused();
    }

    /// <summary>A goodness of fit report's text.</summary>
    public class GoodnessOfFitReport : IDXGOF
    {
        internal GoodnessOfFitReport(string text) { Text = text; }

        public string Text { get; }
    }

    public partial class MetaModel
    {
        /// <summary>The advanced goodness of fit of an output's fit: its terms (the inputs scaled to -1..1 on their ranges)
        /// with their coefficients, then its measures on the points it was fitted on; null where the output has no fit.</summary>
        internal string AdvancedGoodnessOfFit(string outputId, bool html)
        {
            Polynomial fit;
            if (outputId == null || !_fits.TryGetValue(outputId, out fit)) return null;
            CultureInfo culture = CultureInfo.InvariantCulture;
            List<IParameterItf> inputs = Inputs();
            var terms = new List<string> { "1" };
            terms.AddRange(inputs.Select(p => p.ID));
            for (int i = 0; i < inputs.Count; i++)
                for (int j = i; j < inputs.Count; j++) terms.Add(i == j ? inputs[i].ID + "^2" : inputs[i].ID + "*" + inputs[j].ID);
            List<DesignSet> points = FitPoints(false);
            List<double[]> x = points.Select(s => inputs.Select(p => Convert.ToDouble(s.GetParameterValue(p.ID))).ToArray()).ToList();
            List<double> y = points.Select(s => Convert.ToDouble(s.GetParameterValue(outputId))).ToList();
            double[] measures = points.Count > 0 ? GoodnessOfFit.Of(y, x.Select(fit.Evaluate).ToList(), terms.Count) : new double[0];
            var rows = new List<string[]> { new[] { "Term", "Coefficient" } };
            rows.AddRange(terms.Select((t, k) => new[] { t, fit.Coefficients[k].ToString("G6", culture) }));
            rows.Add(new[] { "Measure", "Value" });
            rows.AddRange(measures.Select((m, k) => new[] { GoodnessOfFit.Measures[k], m.ToString("G6", culture) }));
            var text = new StringBuilder();
            text.AppendLine((html ? "<p>" : "") + "Full second order polynomial of " + outputId + " on " + points.Count + " points" + (html ? "</p><table>" : ""));
            foreach (string[] row in rows)
                text.AppendLine(html ? "<tr><td>" + row[0] + "</td><td>" + row[1] + "</td></tr>" : row[0] + "\t" + row[1]);
            if (html) text.AppendLine("</table>");
            return text.ToString();
        }
    }
}
