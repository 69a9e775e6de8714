using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Makes the setup cell's data of a transfer type (its input files, the coupling participant) by
    /// writing them through the WriteSetupData command.
    /// </summary>
    internal class SetupDataCreator : DataTransferCreator
    {
        public override DataReference CreateData(IFullContext context, DataContainerReference container, string dataTransferType)
        {
            return WriteSetupDataInvoker.InvokeAndWait(context, container, dataTransferType);
        }
    }
}
