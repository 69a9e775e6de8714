/*
 * Adds a new TGrid-type container to the project, named "Mesh" unless Name is given. It creates
 * the container's TGridData, TGridCADImportOptions and RunSettings, each constructed with the
 * container and not kept in a local. The optional CreatedContainer output receives the reference
 * that AddContainer returns.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Fluent.Data;

namespace Melmedex.Fluent.Commands
{
    /// <summary>Creates a Fluent meshing (TGrid) cell: its container, its TGridData, CAD import options and launcher settings.</summary>
    [Command("CreateTGrid", Namespace = "Fluent")]
    public class CreateTGridCommand : ICommand
    {
        [Parameter(IsOptional = true)]
        public string Name;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            DataObjectContainer container = new DataObjectContainer(Addin.TGridContainerType);
            DataContainerReference reference = context.Project.AddContainer(container, Name ?? "Mesh", "Fluent meshing");
            new TGridData(container);
            new TGridCADImportOptions(container);
            new RunSettings(container);
            Output.SetIfNotNull(CreatedContainer, reference);
        }
    }
}
