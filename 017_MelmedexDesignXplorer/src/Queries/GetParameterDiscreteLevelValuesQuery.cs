using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Queries
{
    /// <summary>
    /// Get the discrete level values of a discrete input parameter. 
    /// </summary> 
    /// <example>
    /// <para>
    /// The following example shows how the user can retrieve all the discrete level values of a discrete input parameter.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="RSO")
    ///     designofExperiment1 = system1.GetContainer(ComponentName="Design of Experiment")
    ///     dOEModel1 = designofExperiment1.GetModel()
    ///     DiscreteInputParameter1 = dOEModel1.GetParameter(Name="P1")
    ///     levelValues = DiscreteInputParameter1.GetDiscreteLevelValues()
    /// </code>
    /// </example>
    [ Query("GetParameterDiscreteLevelValues",
     Namespace = "Parameters") ]
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:DOE","InputParameter", "GetDiscreteLevelValues")]
    [DataEntityMethodForJournalingAttribute("Melmedex.DesignXplorer.Commands.Addin:Optimization", "InputParameter", "GetDiscreteLevelValues")]
    public class GetParameterDiscreteLevelValuesQuery : IQuery
    {
        /// <summary>
        /// The Discrete parameter.
        /// </summary>
        [Parameter]
        public DataReference Parameter;

        /// <summary>
        /// The list of discrete level values of the parameter.
        /// </summary>
        [Parameter(
            IsReturnValue = true)]
        public Output<List<string>> DiscreteLevelValues;

        /// <summary>
        /// Both checks run before any output is set, so a failed call leaves DiscreteLevelValues
        /// unset.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // TryBind yields null, not an exception, when the reference does not bind to an input
            // parameter; the check below turns that into an argument error.
            InputParameterDataObject parameter = context.Project.TryBind<InputParameterDataObject>(this.Parameter);

            if (parameter == null)
            {
                throw new ArgumentException("Parameter is not an input parameter", "Parameter");
            }

            // Continuous parameters have no levels to return, so only the discrete nature is
            // accepted.
            if (parameter.Nature != InputParameterDataObject.enumParameterNature.eNatureDiscrete)
            {
                throw new ArgumentException("Parameter is not a discrete parameter", "Parameter");
            }
            

            // Levels are formatted with the invariant culture, so a script or journal replayed on
            // a machine with another locale gets the same text, for example "1.5" rather than
            // "1,5". The list is a new copy, so the caller can change it without touching the
            // parameter.
            Output.SetIfNotNull(this.DiscreteLevelValues, new List<string>(parameter.GetLevelsAsString(CultureInfo.InvariantCulture)));
        }
    }
}
