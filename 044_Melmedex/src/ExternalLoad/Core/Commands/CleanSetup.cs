/*
 * Internal command that resets an external-load setup container: when the container's cell state
 * is up to date, it cleans the container's setup through CommonHelper and signals that its outputs
 * are reset, then refreshes the setup data object's icon in every case. ValidateArguments rejects
 * a null container and any container whose type is not ExternalLoadSetup.
 */
using System;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ExternalLoad.Common;
using Melmedex.ProjectSchematic;

namespace Melmedex.ExternalLoad.Core.Commands
{
    [Command("CleanSetup", Namespace = "ExternalLoad", Exposure = ExposureLevel.Internal)]
    public class CleanSetup : CommandHelper
    {
        /// <summary>The container the command will operate on</summary>
        [Parameter]
        public DataContainerReference Container;

        public override void ExecuteCommand(IFullContext context)
        {
            var containerState = Addin.GetCellState(context, Container);
            // Cleaning and the output reset run only for an up-to-date container; any other state
            // goes straight to the icon update.
            if (containerState == State.UpToDate)
            {
                CommonHelper.CleanSetupContainer(context, Container);

                using (context.ContainerWriteLock(Container))
                {
                    // The reset signal is sent while holding the container's write lock, which is
                    // released when the using block ends.
                    context.Project.SignalOutputsReset(Container);
                }
            }

            ExternalDataHelper.UpdateSetupDataObjectIcon(context, Container, null);
        }

        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            var containerType = context.Project.GetContainerType(Container);
            // The container type must match this full add-in-qualified type string exactly.
            if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup"))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
