/*
 * A one-method interface decides, from a query context and a geometry container reference, whether
 * parameters should be shown.
 */
namespace Melmedex.Meshing.Core.Providers.Queries.Interfaces
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;

    public interface IDisplayParametersProvider
    {
        bool ShouldDisplayParameters(IQueryContext context, DataContainerReference geomContainer);
    }
}
