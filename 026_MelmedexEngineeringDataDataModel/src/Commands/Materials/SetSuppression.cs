// Missing from the first commit (the EngineeringData command assembly): written from the calls of the GUI add-in (031).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>Suppresses a material, property or property data (or takes the suppression off): suppressed items are
    /// not handed to the models.</summary>
    [Command("SetSuppression")]
    public class SetSuppression : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter] public bool Suppressed;

        public void Execute(IFullContext context)
        {
            DataObject data = context.Project.GetDataObject(Entity);
            if (data is MaterialDataObject) ((MaterialDataObject)data).Suppressed = Suppressed;
            else if (data is MaterialPropertyDataObject) ((MaterialPropertyDataObject)data).Suppressed = Suppressed;
            else context.Project.TryBind<IVariableTable>(Entity).Suppressed = Suppressed;
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference entity, bool suppressed)
        {
            context.InvokeAsync(new SetSuppression { Entity = entity, Suppressed = suppressed }).Wait();
        }
    }
}
