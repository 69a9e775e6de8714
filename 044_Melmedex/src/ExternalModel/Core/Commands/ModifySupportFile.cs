/*
 * Replaces or adds a supporting file on an external model setup's file data. ValidateArguments
 * accepts only a non-null container whose type is the external model setup type. ExecuteCommand
 * first checks that the path is an allowed location. It then resolves the file data property and
 * passes the container, path and identifier to ExternalModelFileCommandHelper. The reference it
 * returns is appended to that property's SupportingFiles list. A path inside the current design
 * point is still accepted, with a warning.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.ExternalLoad.Common;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ExternalModel.Core.DataModel;

namespace Melmedex.ExternalModel.Core.Commands
{
    /// <summary>
    /// Adds a support file 
    /// </summary>
    [Command("ModifySupportFile", Exposure = ExposureLevel.General, Namespace = "ExternalModel")]
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ModifySupportFile")]
    public partial class ModifySupportFile : CommandHelper
    {
        /// <summary>
        /// Reference to the Setup container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// ExternalLoadFileData reference to add the support file
        /// </summary>
        [Parameter]
        public DataReference FileData;

        /// <summary>
        /// The support file path
        /// </summary>
        [Parameter]
        public string FilePath;
        
        /// <summary>
        /// The support file to replace
        /// </summary>
        [Parameter]
        public string FileIdentifier;
        
        /// <summary>
        /// Execute command method
        /// </summary>
        /// <param name="context">Context to run the command in</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // Every change below depends on this check; a path that fails it raises
            // InvalidOperationException and nothing is modified.
            if (Melmedex.ExternalLoad.Common.CommonHelper.IsPathValidDesignPointLocation(FilePath))
            {
                DataReference fileProperty = CommonHelper.GetFileDataProperty(FileData);
                // The helper receives the identifier of the file being replaced, and the reference
                // it returns is the entry added below.
                DataReference supportingFileProperty = ExternalModelFileCommandHelper.ModifySupportFile(context, fileProperty, Container, FilePath,FileIdentifier);
                ExternalModelFileDataProperty file = DataModelHelper.TryBind<ExternalModelFileDataProperty>(context, fileProperty);
                // This only appends; the list is not searched here for an existing entry with the
                // same identifier.
                file.SupportingFiles.Add(supportingFileProperty);
                // A path can pass the location check and still lie in the current design point;
                // the file is kept and only a warning is raised.
                if (Melmedex.ExternalLoad.Common.CommonHelper.IsPathCurrentDesignPoint(FilePath))
                {
                    ErrorHelper.PublishWarningMessage(Message.Format("Please note that it is not recommended to add files from design point working directories."));
                }
            }
            else
            {
                throw new InvalidOperationException(Message.Format("Unable to select input file from design point location."));
            }
        }

        /// <summary>
        /// Validate the arguments given to the command
        /// </summary>
        /// <param name="context">Context to run the command in</param>
        public override void ValidateArguments(IFullContext context)
        {
            // A null container is rejected here, before the type lookup that needs it.
            if (Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            string type = context.Project.GetContainerType(Container);
            // String.Equals is an ordinal, case-sensitive match against the same type name used in
            // the journaling attribute.
            if (!type.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
