/*
 * Finds a chart's data reference by name for the given model and returns it through Chart. It
 * first searches the model's container, fetched from the project with a fixed key, then the
 * evaluation container obtained through Addin. In each container it returns the first chart whose
 * reference name equals Name, and it throws if neither container has one.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Core.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    #region GetChartQuery

    /// <summary>
    /// Query to return the chart reference for a given model and chart name. 
    /// </summary>
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "DOEModel", "GetChart")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "GetChart")]
    [Query("GetChart", Namespace = "Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Correlation", "CorrelationModel", "GetChart")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:SixSigma", "SixSigmaModel", "GetChart")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:ResponseSurface", "ResponseSurfaceModel", "GetChart")]
    public class GetChartQuery : IQuery
    {
        #region Parameters

        /// <summary>
        /// Model DataReference.
        /// </summary>
        [Parameter]
        public DataReference Model;

        /// <summary>
        /// Name of the chart.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// The DataReference of the chart.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "chart")]
        public Output<DataReference> Chart;

        #endregion

        /// <summary>
        /// Executes the GetChartQuery.
        /// </summary>
        /// <param name="context">The context.</param>
        public void Execute(IQueryContext context)
        {            
            // The `as` cast yields null when the lookup returns nothing or an object that is not a
            // ModelContainer, so the search moves straight on to the evaluation container.
            ModelContainer container = context.Project.GetContainerObject(Model.Container, "DesignXplorer_MagicKey") as ModelContainer;
            if (container != null)
            {
                // Names are compared with exact, case-sensitive string equality, so with duplicate
                // names the chart that comes first in the returned array wins.
                BaseChartDataObject[] charts = container.GetDataObjectsByType<BaseChartDataObject>();
                foreach (BaseChartDataObject chart in charts)
                {
                    DataReference dataRef = chart.GetDataReference();
                    if(dataRef.Name == Name)
                    {
                        Output.SetIfNotNull(Chart, dataRef);
                        // Returning here stops the search, so the evaluation container is never
                        // consulted once the model container has a match.
                        return;
                    }
                }
            }

            // This fallback is reached when the model container is missing or holds no chart with
            // this name.
            EvaluationContainer evalContainer = Addin.GetEvaluationContainerObject(context, Model);
            if (evalContainer != null)
            {
                BaseChartDataObject[] charts = evalContainer.GetDataObjectsByType<BaseChartDataObject>();
                foreach (BaseChartDataObject chart in charts)
                {
                    DataReference dataRef = chart.GetDataReference();
                    if (dataRef.Name == Name)
                    {
                        Output.SetIfNotNull(Chart, dataRef);
                        return;
                    }
                }
            }

            // Reached when neither container yields a match, including when both are null.
            throw new ArgumentException(Message.Format("Chart of name {0} not found in model {1}.", Name, Model.Name));
        }
    }

    #endregion
}
