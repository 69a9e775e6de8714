using System;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.ComponentModel;
using Melmedex.ExternalLoad.Core;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ExternalLoad.Core.Commands
{
    /// <summary>
    /// This command is useful, when you modify an External Data system's data file outside of the Workbench and you need to cause the Workbench to re-read the data file.
    /// </summary>
    [Command("ScanForFileChanges", Namespace = "ExternalLoad", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.None)]
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ScanForFileChanges")]
    public class ScanForFileChanges : CommandHelper
    {
        /// <summary>
        /// The container the command will operate on
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Refreshes the column data from the files, then signals the project that the container
        /// changed.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // This runs outside the write lock; only the modification signal is raised under it.
            ExternalDataHelper.UpdateColumnsData(context, this.Container);
            // The lock is released when the using block ends, even if SignalModified throws.
            using(context.ContainerWriteLock(this.Container))
            {
                context.Project.SignalModified(this.Container);
            }
        }

        /// <summary>
        /// Same checks as RereadDataFiles, which calls this command on the same container.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            if(this.Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            String containerType = context.Project.GetContainerType(this.Container);            
            // Only an ExternalLoadSetup container is accepted; any other container type fails
            // validation before ExecuteCommand runs.
            if(!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup"))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>Runs the ScanForFileChanges command and waits for it.</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new ScanForFileChanges { Container = Container };
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
        }
    }
}
