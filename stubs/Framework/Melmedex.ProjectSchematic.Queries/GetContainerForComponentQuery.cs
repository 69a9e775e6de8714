// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The container a cell shows.</summary>
    [Query("GetContainerForComponent", Namespace = "Schematic")]
    public partial class GetContainerForComponentQuery : IQuery
    {
        [Parameter]
        public DataReference Component;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataContainerReference> Container;

        public void Execute(IQueryContext context)
        {
            // Of another data object (a cell's background task), the cell's container it lives in.
            ComponentEntity cell = context.Project.GetDataObject(Component) as ComponentEntity;
            Output.SetIfNotNull(Container, cell != null ? cell.DataContainer : Component.Container);
        }

        public static DataContainerReference InvokeAndWait(IQueryContext context, DataReference Component)
        {
            GetContainerForComponentQuery query = new GetContainerForComponentQuery { Component = Component, Container = new Output<DataContainerReference>() };
            context.InvokeAsync(query).Wait();
            return query.Container.Get();
        }
    }
}
