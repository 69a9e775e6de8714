using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Simulation.Core.Providers.Queries.Interfaces;

namespace Melmedex.Simulation.Core.Providers.Queries
{
    /// <summary>
    /// Provider to query whether geometry can have parameters
    /// </summary>
    internal class DisplayParametersProvider : IDisplayParametersProvider
    {
        /// <summary>
        /// Execute the ShouldDisplayParametersQuery
        /// </summary>
        /// <param name="context">Query Context</param>
        /// <param name="geomContainer">The container to evaluate the query against</param>
        /// <returns>True if parameters can be displayed, otherwise false</returns>
        public bool ShouldDisplayParameters(IQueryContext context, DataContainerReference geomContainer)
        {
            // The handler writes its answer into this Output through the "DisplayParameters"
            // argument.
            var displayParameters = new Output<bool>();
            var displayParametersQueryArgs = new ArgumentDictionary()
            {
                { "Container", geomContainer },
                { "DisplayParameters", displayParameters }
            };

            // Blocks until the query finishes; the output is only valid after Wait returns, and
            // the handler is expected to set it.
            context.InvokeWithValidArgs("ShouldDisplayParametersQuery", displayParametersQueryArgs).Wait();
            return displayParameters.Get();
        }
    }
}
