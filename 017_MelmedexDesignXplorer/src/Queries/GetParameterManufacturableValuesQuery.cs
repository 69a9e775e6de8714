using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignXplorer.DataModel;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Get the manufacturable values of a continuous input parameter.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how the user can retrieve all the manufacturable values of a continuous input parameter.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="RSO")
    ///     designofExperiment1 = system1.GetContainer(ComponentName="Design of Experiment")
    ///     dOEModel1 = designofExperiment1.GetModel()
    ///     InputParameter1 = dOEModel1.GetParameter(Name="P1")
    ///     manufacturableValues = InputParameter1.GetManufacturableValues()
    /// </code>
    /// </example>
    [Query("GetParameterManufacturableValues", Namespace = "Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "InputParameter", "GetManufacturableValues")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:DOE", "InputParameter", "GetManufacturableValues")]
    public class GetParameterManufacturableValuesQuery : IQuery
    {
        /// <summary>
        /// The continuous parameter.
        /// </summary>
        [Parameter]
        public DataReference Parameter;

        /// <summary>
        /// The list of manufacturable values of the parameter.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<List<string>> ManufacturableValues;

        /// <summary>
        /// Defines the work to be done in the query.
        /// </summary>
        /// <param name="context">Provides access to the context in which the IQuery is being executed.</param>
        public void Execute(IQueryContext context)
        {
            // TryBind returns null when the reference does not resolve to an input parameter,
            // which is reported as a bad argument.
            InputParameterDataObject parameter = context.Project.TryBind<InputParameterDataObject>(Parameter);
            if (parameter == null)
            {
                throw new ArgumentException("Parameter is not an input parameter", nameof(Parameter));
            }

            // Only continuous parameters carry manufacturable values; any other nature is rejected
            // rather than answered with an empty list.
            if (parameter.Nature != InputParameterDataObject.enumParameterNature.eNatureContinuous)
            {
                throw new ArgumentException("Parameter is not a continuous parameter", nameof(Parameter));
            }

            List<string> listValues = new List<string>();
            // A null or empty set of manufacturable values both leave the empty list, so callers
            // need not tell the two apart.
            if (parameter.ManufacturableValues != null && parameter.ManufacturableValues.Count > 0)
            {
                // Levels are formatted with the invariant culture so journaled scripts get the
                // same decimal separator on every machine locale.
                listValues = new List<string>(parameter.GetLevelsAsString(CultureInfo.InvariantCulture));   
            }       

            // Output is filled only when the caller bound a target; the list is never null, so no
            // values gives an empty list rather than a missing result.
            Output.SetIfNotNull(ManufacturableValues, listValues);
        }
    }
}
