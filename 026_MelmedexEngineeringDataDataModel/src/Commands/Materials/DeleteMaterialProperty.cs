// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Removes the tables of a definition and behavior from a property (every table when none is given), and
    /// the property, with the tables it still has, once none of its own type is left.</summary>
    [Command("DeleteMaterialProperty")]
    public class DeleteMaterialProperty : ICommand
    {
        [Parameter] public DataReference Property;
        [Parameter(IsOptional = true)] public string Definition;
        [Parameter(IsOptional = true)] public string Behavior;

        public void Execute(IFullContext context)
        {
            IMaterialProperty property = context.Project.TryBind<IMaterialProperty>(Property);
            bool all = string.IsNullOrEmpty(Definition) && string.IsNullOrEmpty(Behavior);
            var tables = new List<IMaterialPropertyData>();
            foreach (IMaterialPropertyData t in property.MaterialPropertyDatas)
                if (all || ((t.DefinitionMethod ?? "") == (Definition ?? "") && (t.Behavior ?? "") == (Behavior ?? ""))) tables.Add(t);
            foreach (IMaterialPropertyData table in tables)
            {
                DataReference tableReference = DataModel.Addin.GetPropertyDataDataReference(table);
                if (tableReference != null) DeleteMaterialPropertyData.Delete(context, tableReference);
                else property.MaterialPropertyDatas.Remove(table);
            }
            foreach (IMaterialPropertyData t in property.MaterialPropertyDatas)
                if (t.TypeName == property.TypeName) return;
            EDContainer container = Util.GetEDContainer(context, Property.Container, true);
            var data = (MaterialPropertyDataObject)context.Project.GetDataObject(Property);
            DataReference material = DataModel.Addin.GetParentRelation(Property);
            data.PrepareForDeletion(container);
            if (material != null) context.Project.TryBind<IMaterial>(material).MaterialProperties.Remove(property);
            container.DeleteDataObject(data);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference property, string definition, string behavior)
        {
            context.InvokeAsync(new DeleteMaterialProperty { Property = property, Definition = definition, Behavior = behavior }).Wait();
        }
    }
}
