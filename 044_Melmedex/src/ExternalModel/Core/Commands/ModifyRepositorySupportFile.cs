using Melmedex.ExternalLoad.Common;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ExternalModel.Core.DataModel;
using System;

namespace Melmedex.ExternalModel.Core.Commands
{
    /// <summary>
    /// The ModifyRepositorySupportFile command class.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ModifyRespositorySupportFile")]
    [Command("ModifyRespositorySupportFile", Namespace = "ExternalModel", Exposure = ExposureLevel.Public)]
    public partial class ModifyRepositorySupportFile : Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Reference to the Setup container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Reference to the FileData to be modified
        /// </summary>
        [Parameter]
        public DataReference FileData;

        /// <summary>
        /// File to be modified in the FileData
        /// </summary>
        [Parameter]
        public DataReference RepositoryFile;
        
        /// <summary>
        /// The support file to replace
        /// </summary>
        [Parameter]
        public string FileIdentifier;

        /// <summary>
        /// The ExecuteCommand method for the ModifyRepositorySupport File command.
        /// Modifies the support file, adds the reference to the Supporting Files and raises the files refreshed event.
        /// </summary>
        /// <param name="context">IFullContext</param>
        public override void ExecuteCommand(IFullContext context)
        {
            var fileData = CommonHelper.GetFileDataProperty(FileData);
            // The replacement is made first, and its result is the reference that gets added to
            // the supporting files.
            var supportingFileRef = ExternalModelFileCommandHelper.ModifySupportFile(context, fileData, Container, RepositoryFile, FileIdentifier);
            // The returned supporting file reference is recorded on the bound model file property
            // so it appears among that file's supporting files.
            var repositoryFile = DataModelHelper.TryBind<ExternalModelFileDataProperty>(context, fileData);
            repositoryFile.SupportingFiles.Add(supportingFileRef);

            // The container is fetched by key and cast with "as", so a failed lookup or a
            // different object type leaves it null and the signal call below throws.
            var container = context.Project.GetContainerObject(Container, ExternalLoad.Common.DataModel.ExternalLoadConstants.MagicKey) as DataObjectContainer;
            // The refresh signal is raised only while holding the container's write lock.
            using (context.ContainerWriteLock(Container))
            {
                container.SignalFilesRefreshed();
            }
        }

        /// <summary>
        /// Validate the arguments before command execution
        /// </summary>
        /// <param name="context">IFullContext</param>
        public override void ValidateArguments(IFullContext context)
        {
            // A null container is rejected before the project is asked for its type.
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            // Only the ExternalModelSetup container type is accepted, the same type named in the
            // journaling attribute on this class.
            var containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
