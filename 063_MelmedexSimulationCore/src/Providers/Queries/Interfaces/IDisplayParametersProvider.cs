/*
 * Declares an internal contract that decides, from a query context and a geometry container,
 * whether parameters are displayed.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Providers.Queries.Interfaces
{
    internal interface IDisplayParametersProvider
    {
        bool ShouldDisplayParameters(IQueryContext context, DataContainerReference geomContainer);
    }
}
