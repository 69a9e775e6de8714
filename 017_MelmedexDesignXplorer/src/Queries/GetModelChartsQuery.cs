using System.Collections.Generic;

using Melmedex.ACT.Core;
using Melmedex.ACT.Interfaces;

using Melmedex.Utilities;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;


using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    [QueryAttribute("GetModelCharts", Namespace = "Parameters")]
    public class GetModelChartsQuery : IQuery
    {
        /// <summary>Runs the command as its invoker does (callers name the command).</summary>
        public static List<DataReference> InvokeAndWait(IQueryContext context, DataReference Model)
        {
            return GetModelChartsInvoker.InvokeAndWait(context, Model);
        }

        /// <summary>
        /// Model to be queried for Design Points.
        /// </summary>		
		[Parameter]
        public DataReference Model;

	/// <summary>
        /// Returns the DataReference of the active Chart entity for the specified Model
        /// </summary>		
	[Parameter(IsReturnValue = true)]
        public Output<List<DataReference>> ModelCharts;

        public void Execute(IQueryContext context)
        {
            // The container may be null; the check below must run before any member is read.
            EvaluationContainer evalContainer = Melmedex.DesignXplorer.Commands.Addin.GetEvaluationContainerObject(context, Model);

            // Is the container initialized?
            if (evalContainer == null || !evalContainer.IsInitializedForEvaluation)
            {
                // A missing or uninitialized evaluation container yields a null result rather than
                // an empty list, so callers must handle null.
                Output.SetIfNotNull(ModelCharts, null);
                return;
            }

            // Reached only when the container exists and is initialized for evaluation, so the
            // chart list is returned as the container holds it.
            Output.SetIfNotNull(ModelCharts, evalContainer.ChartFeatures);
        }
    }
}
