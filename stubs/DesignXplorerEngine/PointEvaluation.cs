// Stand-in of the native engine's evaluation of one point on a response surface (see Engine.cs): 017's updater asks an
// out-of-date response point's outputs (MainEval, read by RunEvaluationCommand as DesignPoints: the point's design set
// in, copied back to the response point after).
using System;
using System.Linq;
using Melmedex.DesignXplorer.Utils;

namespace Melmedex.Stubs.DesignXplorerEngine
{
    public partial class MetaModel
    {
        /// <summary>The fit's value of each output at the design set's inputs, set in the design set (none before a fit).</summary>
        private void EvaluatePoint(IDesignSet point)
        {
            if (point == null) return;
            double[] x = Inputs().Select(p => Convert.ToDouble(point.GetParameterValue(p.ID))).ToArray();
            foreach (var fit in _fits) point.SetParameterValue(fit.Key, fit.Value.Evaluate(x));
        }
    }
}
