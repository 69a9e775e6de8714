namespace Melmedex.DesignXplorer.DataModel
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.DesignXplorer.OptimizationEngine;
    using Melmedex.DesignXplorer.ParameterManager;
    using Melmedex.DesignXplorer.Utils;
    using Melmedex.Utilities;

    /// <summary>
    /// Cache the candidate's sample set
    /// </summary>
    public interface ISamplesDataCache
    {
        /// <summary>
        /// return the number of candidates
        /// </summary>
        uint NumberOfCandidates { get; }

        /// <summary>
        /// return whether or not the pareto front method has a starting point
        /// </summary>
        bool HasStartingPoint { get; }

        /// <summary>
        /// SamplesMatrix
        /// </summary>
        IDXMatrix2D SamplesMatrix { get; }

        /// <summary>
        /// Pareto Front Method
        /// </summary>
        IDXParetoFrontMethod ParetoFrontMethod { get; }

        /// <summary>
        /// return the number of samples to be displayed
        /// </summary>
        uint NumberOfDisplayableSamples { get; }

        /// <summary>
        /// return the number of samples that are not feasible
        /// </summary>
        uint NumInfeasible { get; }

        /// <summary>
        /// return the number of samples that are feasible
        /// </summary>
        uint NumFeasible { get; }

        /// <summary>
        /// Variables samples colors
        /// </summary>
        List<Color> SamplesColors { get; }

        /// <summary>
        /// Variables samples labels
        /// </summary>
        List<string> SamplesLabels { get; }

        /// <summary>
        /// All parameter references.
        /// </summary>
        DataReference[] ParamRef { get; }

        /// <summary>
        /// Parameters min values.
        /// </summary>
        double[] ParamMin { get; }
        /// <summary>
        /// Parameters max values.
        /// </summary>
        double[] ParamMax { get; }
        /// <summary>
        /// Parameters values.
        /// </summary>
        List<double>[] Data { get; }
        /// <summary>
        /// Determine if Division Labels need update.
        /// </summary>
        bool DivisionLabelsNeedUpdate { get; set; }

        /// <summary>
        /// Determine if Samples' variables need update.
        /// </summary>
        bool VarsNeedUpdate { get; set; }

        /// <summary>
        /// Determine if Samples' variables colors need update.
        /// </summary>
        bool VarColorsNeedUpdate { get; set; }

        /// <summary>
        /// Determine if the Optimization is based on Response Surface.
        /// </summary>
        bool IsResponseSurfaceBasedOptimization { get; set; }

        /// <summary>
        /// Determine if Samples' variables labels need update.
        /// </summary>
        bool VarLabelNeedUpdate { get; set; }

        /// <summary>
        /// setup the param set
        /// </summary>
        /// <param name="context">The query context.</param>
        /// <param name="model">Dataref associated with the model.</param>
        /// <param name="evaluateContainer">Evaluation Container.</param>
        void SetupParamSetHelper(IQueryContext context, DataReference model, EvaluationContainer evaluateContainer);

        /// <summary>
        /// Get the parameter of the samples data cache.
        /// </summary>
        /// <returns>IParameter enumeration.</returns>
        IEnumerable<IParameterItf> GetParameters();

        /// <summary>
        /// clear the cache
        /// </summary>
        void Clean();

        /// <summary>
        /// Gets indication to resetfilter bounds
        /// </summary>
        bool ResetFilterBounds { get; set; }

        /// <summary>
        /// is there anything worthwhile to update
        /// </summary>
        /// <param name="chart">The Chart</param>
        /// <param name="modifiedProperties">The list of Modified properties.</param>
        /// <returns><c>true</c> if update required. </returns>
        bool ScanChanges(BaseSamplesChartDataObject chart, List<string> modifiedProperties);

        /// <summary>
        /// Evaluate Samples
        /// </summary>
        /// <param name="context">The FullContext.</param>
        /// <param name="evalDataObject">EvaluationDataObject.</param>
        void EvaluateSamples(IFullContext context, DXEvaluationDataObject evalDataObject);

        /// <summary>
        /// Update the samples
        /// </summary>
        /// <param name="context">The query context.</param>
        /// <param name="numberOfParetoFront">number of pareto fronts</param>
        /// <param name="mode">enumSamplesChartModes</param>
        /// <param name="showInfeasiblePoints">show or not the infeasible points</param>
        /// <param name="coloringMethod">enumChartColoringMethods</param>
        /// <param name="candidatesColoringMethod">enumCandidatesColoringMethods</param>
        void Update(IQueryContext context, uint? numberOfParetoFront, enumSamplesChartModes mode, 
            bool showInfeasiblePoints, enumChartColoringMethods coloringMethod, enumCandidatesColoringMethods candidatesColoringMethod);
    }

}
