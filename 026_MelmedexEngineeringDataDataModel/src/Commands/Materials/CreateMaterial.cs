// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Adds an empty material of that name to an Engineering Data container; no material when the container
    /// holds one of that name.</summary>
    [Command("CreateMaterial")]
    public class CreateMaterial : ICommand
    {
        [Parameter] public DataContainerReference Container;
        [Parameter] public string Name;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> Material;

        public void Execute(IFullContext context)
        {
            EDContainer container = Util.GetEDContainer(context, Container, true);
            if (container.Library.GetMaterialByName(Name) != null || FindByName(container, Name) != null)
            {
                Output.SetIfNotNull(Material, null);
                return;
            }
            IMaterial material = container.Library.NewMaterial();
                        material.DisplayName = Name;
            container.Library.GetMaterials().Add(material);
            Output.SetIfNotNull(Material, new MaterialDataObject(material, container).GetDataReference());
        }

        internal static MaterialDataObject FindByName(EDContainer container, string name)
        {
            foreach (MaterialDataObject data in container.GetDataObjectsByType<MaterialDataObject>())
                if (data.AdaptedObject.DisplayName == name) return data;
            return null;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference container, string name)
        {
            var command = new CreateMaterial { Container = container, Name = name, Material = new Output<DataReference>() };
            context.InvokeAsync(command).Wait();
            return command.Material.Get();
        }
    }
}
