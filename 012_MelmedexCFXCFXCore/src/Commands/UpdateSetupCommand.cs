/*
 * Updates the first CFXSetupSource found in a container. When that object's UseInitCCL flag is
 * set, the update runs inside an edit: EditSetupCommand opens it first, and Exit is invoked on the
 * container afterwards. Without the flag the object is updated directly.
 */
using Melmedex.CFX.CFXCore.Data;
using Melmedex.CFX.Foundation;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System;

namespace Melmedex.CFX.CFXCore.Commands
{
    [Command("UpdateSetup", Namespace = "CFX", Exposure = ExposureLevel.Internal)]
    public class UpdateSetupCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            CFXSetupSource setup = null;
            DataObjectContainer doc = (DataObjectContainer)context.Project.GetContainerObject(Container, FoundationAddin.ContainerKey);
            // The loop breaks on its first item, so only one setup object is used; an empty
            // container leaves setup null.
            foreach (CFXSetupSource ent in doc.GetDataObjectsByType<CFXSetupSource>())
            {
                setup = ent;
                break;
            }
            if (setup == null)
            {
                throw new Exception("No CFXPhysics object found in Setup Cell.");
            }

            if (setup.UseInitCCL)
            {
                EditSetupCommand.InvokeAndWait(Container, false);
                try
                {
                    setup.Update(context);
                }
                finally
                {
                    // Because this sits in finally, the edit opened above is exited even when
                    // Update throws.
                    context.InvokeMethodAndWait(Container, "Exit", new ArgumentDictionary());
                }
            }
            else
            {
                setup.Update(context);
            }
        }
    }
}
