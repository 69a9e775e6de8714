using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Remove all geometry parameters that were promoted by the Geometry Addin
    /// </summary>
    [Command]
    [DataEntityMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Geometry", "RemoveAllParameters")]
    public class RemoveAllParametersCommand : ICommand
    {
        /// <summary>Remove all parameters from data object reference</summary>
        [Parameter]
        public DataReference geomDataObjRef;

        // Only called by automation via live geometry set geometry parameters
        public void Execute(IFullContext context)
        {
            // Passing a null name asks for every parameter; each one is then removed by its key.
            var nameReferences = Queries.DesignModelerParameterQueryInvoker.InvokeAndWait(context, geomDataObjRef.Container, null);
            // Each removal queries the parameters again by name, so a name removed in the meantime
            // just returns.
            foreach (var kvp in nameReferences)
            {
                // external event or by automation
                RemoveParameterInvoker.InvokeAndWait(context, geomDataObjRef, kvp.Key);            
            }
        }
    }
}
