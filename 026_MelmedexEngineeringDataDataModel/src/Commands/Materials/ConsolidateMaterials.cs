// Missing from the first commit (the EngineeringData command assembly): written from the call of the GUI add-in's
// "Consolidate Materials" (031), which hands each kept material with the equal materials it replaces.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Deletes the materials equal to a kept one, for each kept material.</summary>
    [Command("ConsolidateMaterials")]
    public class ConsolidateMaterials : ICommand
    {
        [Parameter] public Dictionary<DataReference, List<DataReference>> Materials;

        public void Execute(IFullContext context)
        {
            foreach (KeyValuePair<DataReference, List<DataReference>> kept in Materials)
                foreach (DataReference equal in kept.Value)
                    if (equal != kept.Key)
                        new DeleteMaterial { Material = equal }.Execute(context);
        }

        public static void InvokeAndWait(IProtectedContext context, Dictionary<DataReference, List<DataReference>> materials)
        {
            context.InvokeAsync(new ConsolidateMaterials { Materials = materials }).Wait();
        }
    }
}
