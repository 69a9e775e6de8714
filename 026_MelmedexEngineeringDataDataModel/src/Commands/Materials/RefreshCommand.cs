// Missing from the first commit (the EngineeringData command assembly): the refresh of an Engineering Data cell the GUI
// add-in (031) runs when its upstream cells changed, written from its call.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Material;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Reads the materials of the upstream Engineering Data cells into the container: a material of the same
    /// name is replaced by the upstream one, others are added.</summary>
    [Command("RefreshCommand")]
    public class RefreshCommand : ICommand
    {
        [Parameter] public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            EDContainer container = Util.GetEDContainer(context, Container, true);
            foreach (KeyValuePair<string, List<DataContainerReference>> sources in GetSourcesForContainerQuery.InvokeAndWait(context, Container))
                foreach (DataContainerReference source in sources.Value)
                {
                    EDContainer upstream = Util.GetEDContainer(context, source, false);
                    if (upstream == null) continue;
                    foreach (IMaterial material in upstream.Library.GetMaterials())
                    {
                        DataModel.MaterialDataObject old = CreateMaterial.FindByName(container, material.DisplayName);
                        if (old != null) new DeleteMaterial { Material = old.GetDataReference() }.Execute(context);
                        IMaterial copy = new MaterialClass(material);
                        copy.DisplayName = material.DisplayName;
                        container.Library.GetMaterials().Add(copy);
                        new DataModel.MaterialDataObject(copy, container);
                    }
                }
            context.Project.SignalRefreshed(Container);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference container)
        {
            context.InvokeAsync(new RefreshCommand { Container = container }).Wait();
        }
    }
}
