/*
 * Opens a meshing container by starting a connection on a fresh port. It stores that port and the
 * process id on the container's first meshing-transfer reference and registers the process for
 * monitoring. It then waits until the external side reports that its init files are done.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ServiceProviders;
using Melmedex.Utilities;
using System.Dynamic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Locale;
using System.Threading;
using Melmedex.UI;

namespace Melmedex.ICEMCFD
{
    [Command("Open")]
    [DataContainerMethodForJournaling("Melmedex.ICEMCFD.Addin:MeshingContainer", "Open")]
    public partial class OpenCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            // One callback context is created on the first Open and shared through Addin by later
            // calls.
            if (Addin.commandContext == null)
                Addin.commandContext = context.CreateCallbackContext();

            // The post-increment gives each Open the current base port and moves it on: 5000, then
            // 5001.
            int port = Addin.BasePort++;

            var connector = new Connector(port, context, Container);

            var mechanicalProcess = connector.OpenConnection();

            DataReference reference;

            using (context.ContainerReadLock(Container))
            {
                reference = context.Project.GetDataReferencesByType(Container, Constants.MeshingTransferType).First();
            }

            Addin.AddConnection(port, connector, reference);

            using (context.ContainerWriteLock(Container))
            {
                context.Project.SetProperty(reference, "Port", port);
                context.Project.SetProperty(reference, "PID", mechanicalProcess.Id);
            }

            Singleton<ProcessMonitor>.Instance.RegisterExternalProcess(mechanicalProcess);

            string result = null;
            // Polls once a second until the reply parses to a nonzero integer; empty or "0"
            // replies keep it waiting.
            do
            {
                System.Threading.Thread.Sleep(1000);
                result = connector.SendCommand("ic_wb2_init_files_done");
            }
            while (string.IsNullOrEmpty(result) || Convert.ToInt32(result) == 0);

        }
    }
}
