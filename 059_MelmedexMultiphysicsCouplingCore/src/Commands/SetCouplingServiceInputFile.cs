using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using System;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// This command will register the given file with the framework and use it as the input file for the coupling service.
    /// </summary>
    [Command("SetCouplingServiceInputFile", Namespace="MultiphysicsCoupling", Exposure=ExposureLevel.None)]
    public class SetCouplingServiceInputFile : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// The container the command will operate on
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The full path to the input file for the coupling service
        /// </summary>
        [Parameter]
        public string FilePath;

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="context"> The command context </param>
        public override void ExecuteCommand(IFullContext context)
        {
            // Looks up the participant-connections data of Container by its type-name string,
            // which must match the registered name exactly as spelled. TryFirst keeps only the
            // first match when several exist.
            var participantConnectionsContainerRef = context.GetDataReferencesByType(
                    Container, "CouplingPartcipantConnectionsDataObject").TryFirst();
            // Binding gives the project-side data object, so the file path is recorded in the
            // project data rather than held by this command.
            var participantConnectionData = context .Project .Bind<Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects.ParticipantConnectionsDataObject>
                    (participantConnectionsContainerRef);
            participantConnectionData.SetCouplingServiceInputFile(FilePath);
        }

        /// <summary>
        /// Validate the command arguments
        /// </summary>
        /// <param name="context"> The command context </param>
        public override void ValidateArguments(IFullContext context)
        {
            // Runs before ExecuteCommand, so a missing container fails here with a clear message
            // instead of failing later in the lookup.
            if (Container == null)
                throw new ArgumentException("Container cannot be null.");
        }
    }
}
