// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Removes a material, with its properties, from its container.</summary>
    [Command("DeleteMaterial")]
    public class DeleteMaterial : ICommand
    {
        [Parameter] public DataReference Material;

        public void Execute(IFullContext context)
        {
            EDContainer container = Util.GetEDContainer(context, Material.Container, true);
            var data = (MaterialDataObject)context.Project.GetDataObject(Material);
            data.PrepareForDeletion(container);
            container.Library.GetMaterials().Remove(data.AdaptedObject);
            container.DeleteDataObject(data);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference material)
        {
            context.InvokeAsync(new DeleteMaterial { Material = material }).Wait();
        }
    }
}
