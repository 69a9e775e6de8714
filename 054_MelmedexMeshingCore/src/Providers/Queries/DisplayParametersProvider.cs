/*
 * Asks the registered ShouldDisplayParametersQuery whether parameters should be shown for a
 * geometry container, and blocks until the query finishes.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Meshing.Core.Commands;
using Melmedex.Meshing.Core.Providers.Queries.Interfaces;
using System.Threading.Tasks;

namespace Melmedex.Meshing.Core.Providers.Queries
{
    internal class DisplayParametersProvider : IDisplayParametersProvider
    {
        /// <summary>
        /// Determines whether parameters should be displayed
        /// </summary>
        /// <returns>true if parameters must be displayed, otherwise false</returns>
        public bool ShouldDisplayParameters(IQueryContext context, DataContainerReference geomContainer)
        {
            Output<bool> shouldDisplayParameters = new Output<bool>();
            // The query fills in the Output passed under "DisplayParameters"; that is how the
            // answer gets back to this method.
            ArgumentDictionary inputParams = new ArgumentDictionary() { { "Container", geomContainer }, { "DisplayParameters", shouldDisplayParameters } };
            Task<ICommandExecutionResult> result = context.InvokeWithValidArgs("ShouldDisplayParametersQuery", inputParams);
            // Waiting synchronously makes sure the Output has been set before it is read.
            result.Wait();
            return shouldDisplayParameters.Get();
        }
    }
}
