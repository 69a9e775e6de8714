// Missing from the first commit (the EngineeringData command assembly): the query of a material's state the GUI add-in
// (031) calls in the command assembly's namespace, written from its calls. It reads the state this part caches
// (ResultCache): the material's state and its message.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.Commands
{
    public static class GetMaterialState
    {
        public static EnumState InvokeAndWait(IQueryContext context, DataReference material)
        {
            return InvokeAndWait(context, material, null);
        }

        public static EnumState InvokeAndWait(IQueryContext context, DataReference material, Output<string> message)
        {
            IState state = State.ResultCache.GetState(context.Project.TryBind<IMaterial>(material));
            Output.SetIfNotNull(message, state.Message);
            return state.State;
        }
    }
}
