// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Copies a material, with its properties and data, into a container under a name no material there has
    /// ("Copy of ...", numbered when taken).</summary>
    [Command("DuplicateMaterial")]
    public class DuplicateMaterial : ICommand
    {
        [Parameter] public DataReference Material;
        [Parameter] public DataContainerReference Container;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> Duplicate;

        public void Execute(IFullContext context)
        {
            IMaterial source = context.Project.TryBind<IMaterial>(Material);
            EDContainer container = Util.GetEDContainer(context, Container, true);
            IMaterial copy = new MaterialClass(source);
            string name = "Copy of " + source.DisplayName;
            for (int i = 2; CreateMaterial.FindByName(container, name) != null; i++)
                name = "Copy of " + source.DisplayName + " " + i;
            copy.DisplayName = name;
            container.Library.GetMaterials().Add(copy);
            Output.SetIfNotNull(Duplicate, new MaterialDataObject(copy, container).GetDataReference());
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference material, DataContainerReference container)
        {
            var command = new DuplicateMaterial { Material = material, Container = container, Duplicate = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.Duplicate.Get();
        }
    }
}
