using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;

namespace Melmedex.Simulation.Core.Commands
{
    // Missing from the first commit: the command's body. An Enhanced Model cell holds only the files its refresh
    // wrote for it; cleaning the cell unregisters and deletes them.
    public partial class CleanEnhancedModel
    {
        public override void ExecuteCommand(IFullContext context)
        {
            Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);
            foreach (DataReference file in GetFilesForContainerQuery.InvokeAndWait(context, Container).ToList())
                UnregisterFileCommand.InvokeAndWait(context, file, true, null);
        }
    }
}
