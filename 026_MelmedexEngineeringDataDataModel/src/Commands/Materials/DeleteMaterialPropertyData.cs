// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Removes a data table from its property, and the property with the tables it still has when none of its
    /// own type is left (as DeleteMaterialProperty removes a property with its last table).</summary>
    [Command("DeleteMaterialPropertyData")]
    public class DeleteMaterialPropertyData : ICommand
    {
        [Parameter] public DataReference PropertyData;

        public void Execute(IFullContext context)
        {
            DataReference owner = Delete(context, PropertyData);
            if (owner != null && context.Project.TryBind<IMaterialProperty>(owner).ActiveMaterialPropertyData == null)
                new DeleteMaterialProperty { Property = owner }.Execute(context);
        }

        /// <summary>Removes the table and gives the property it was removed from.</summary>
        internal static DataReference Delete(IFullContext context, DataReference propertyData)
        {
            IMaterialPropertyData table = context.Project.TryBind<IMaterialPropertyData>(propertyData);
            DataReference owner = DataModel.Addin.GetParentRelation(propertyData);
            if (owner != null) context.Project.TryBind<IMaterialProperty>(owner).MaterialPropertyDatas.Remove(table);
            DataObject data = context.Project.GetDataObject(propertyData);
            if (data != null) data.Container.DeleteDataObject(data);
            return owner;
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference propertyData)
        {
            context.InvokeAsync(new DeleteMaterialPropertyData { PropertyData = propertyData }).Wait();
        }
    }
}
