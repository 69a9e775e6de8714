using Locale = Melmedex.Core.Locale;
using System;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities.Collections;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.Core.Commands.Standard;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Get input and output values of the i-th custom candidate created on the optimization Model.
    /// </summary>
    /// <example>
    /// The following example shows how the user can retrieve the values of a custom candidate created by the optimization model.
    /// <code>
    ///     system1 = GetSystem(Name="RSO")
    ///     optimization1 = system1.GetContainer(ComponentName="Optimization")
    ///     optimizationModel1 = optimization1.GetModel()
    ///     customCandidateValues = optimizationModel1.GetCustomCandidateValues(Index=0)
    /// </code>
    /// </example>
    [QueryAttribute("GetCustomCandidateValues", Namespace = "Parameters")]
    [DataEntityMethodForJournaling("Melmedex.DesignXplorer.Commands.Addin:Optimization", "OptimizationModel", "GetCustomCandidateValues")]
    public partial class GetCustomCandidateValuesQuery : IQuery
    {
        /// <summary>
        /// The Optimization Model
        /// </summary>
        [ParameterAttribute]
        public DataReference Model;

        /// <summary>
        /// Index of the candidate
        /// </summary>
        [ParameterAttribute(Min = 0)]
        public int Index;


        /// <summary>
        /// The dictionary of parameters with their values.
        /// </summary>
        [ParameterAttribute(IsReturnValue = true, ReturnValueVariableName = "customCandidateValues")]
        public Output<ReadOnlyDictionary<DataReference, object>> CustomCandidateValues;

        /// <summary>
        /// Execute the command
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // Bind before anything else so a reference that is not an optimization model fails
            // with an argument error.
            var model = context.Project.TryBind<OptimizationModelDataObject>(Model);
            if (model == null)
            {
                throw new ArgumentException("Invalid data reference", nameof(Model));
            }

            // Ask the model for its custom candidate points first, so the index can be checked
            // against how many actually exist.
            DataReferenceSet dps = GetCustomCandidatePointsQuery.InvokeAndWait(context, Model);

            // The parameter attribute sets the lower bound of zero; only the upper bound is
            // checked here, so an index equal to the count is rejected too.
            if (Index >= dps.Count)
            {
                throw new ArgumentException(Locale.Message.Format("Model of name '{0}' does not have custom candidate verified {1}.", Model.Name, Index));
            }
            DataReference dp = dps[Index];
			// A null entry at the index leaves the output unset, with no exception.
			if (dp != null)
			{
				// A model with a parent reads retained output values; one without reads primary
				// values.
				bool hasParent = (bool)GetEntityPropertyQuery.InvokeAndWait(context, Model, "HasParent");
				Melmedex.DesignXplorer.DataModel.OutputSource outputSourceFlag = hasParent ? OutputSource.Retained : OutputSource.Primary;
				ReadOnlyDictionary<DataReference, object> inputValues = GetPointParameterValuesQuery.InvokeAndWait(context, dp, outputSourceFlag, ParameterValueType.ActualValue);
				// The output is only assigned when the returned dictionary is not null, so a point
				// with no values leaves the result unset.
				CustomCandidateValues.SetIfNotNull(inputValues);
			}
        }
    }
}
