// Missing from the first commit (the EngineeringData command assembly): written from the calls of 035, 022 and 040; built into 026, whose add-in registers the commands of its assembly.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Removes a variable (a column) from its property data table, with its data object.</summary>
    [Command("DeletePropertyDataVariable")]
    public class DeletePropertyDataVariable : ICommand
    {
        [Parameter] public DataReference Variable;

        public void Execute(IFullContext context)
        {
            IDataVariable variable = context.Project.TryBind<IDataVariable>(Variable);
            variable.Owner.RemoveVariable(variable);
            DataObject dataObject = context.Project.GetDataObject(Variable);
            DataModel.Addin.RemoveParentRelation(Variable);
            dataObject.ShutdownDataObject();
            dataObject.Container.DeleteDataObject(dataObject);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference variable)
        {
            context.InvokeAsync(new DeletePropertyDataVariable { Variable = variable }).Wait();
        }
    }
}
