#pragma warning disable 1591 // Ignore "Missing XML Comment" warning

namespace Melmedex.ExternalModel.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.ExternalLoad.Common.DataModel;
    using System;

    /// <summary>
    /// Adds a data file to the outline
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "AddRepositoryFile")]
    [Command("AddRepositoryFile", Namespace = "ExternalModel", Exposure = ExposureLevel.Exposed)]
    public class AddRepositoryFile : Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Reference to the Setup container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The repository file
        /// </summary>
        [Parameter]
        public DataReference File;

        /// <summary>
        /// Returns the reference to the FileData object
        /// </summary>
        [Parameter(IsReturnValue = true, EntityType = "ExternalModelFileData")]
        public Output<DataReference> FileData;

        /// <summary>
        /// Executes the logic for the "AddRepositoryFile" command.
        /// </summary>
        /// <param name="context">The context providing access to the Workbench interaction model.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // Resolves the ExternalModelData entry of the setup, which InsertFile uses as the
            // parent of the new file entry.
            var refResult = ExternalLoad.Core.Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalModelData", context, Container);

            var fileOutput = ExternalModelFileCommandHelper.InsertFile(context, Container, refResult, File);
            // The setup object is fetched only after the file is inserted, so its refresh signal
            // follows the change; if the container is not a DataObjectContainer the cast yields
            // null and the call below throws.
            DataObjectContainer externalLoadSim = context.Project.GetContainerObject(Container, ExternalLoadConstants.MagicKey) as DataObjectContainer;
            // The refresh signal is raised while holding the container's write lock, so other
            // readers never observe the setup mid-notification.
            using (context.ContainerWriteLock(Container))
            {
                externalLoadSim.SignalFilesRefreshed();
            }

            // Callers may leave the return parameter unset; a fresh Output is created so the new
            // file reference can always be returned.
            if (FileData == null)
            {
                FileData = new Output<DataReference>();
            }

            FileData.Set(fileOutput);
        }

        /// <summary>
        /// Validates the arguments of the "AddRepositoryFile" command.
        /// </summary>
        /// <param name="context">The command context.</param>
        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            // ValidateArguments guards ExecuteCommand: only an ExternalModelSetup container is
            // accepted, and the comparison is ordinal and case-sensitive.
            string type = context.Project.GetContainerType(Container);
            if (!type.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
#pragma warning restore 1591 // Restore "Missing XML Comment" warning
