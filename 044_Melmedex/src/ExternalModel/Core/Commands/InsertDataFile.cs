using Melmedex.ExternalModel.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.IO;

namespace Melmedex.ExternalModel.Core.Commands
{
    /// <summary>
    /// Adds a data file to the outline
    /// </summary>
    [Command("InsertDataFile", Namespace = "ExternalModel", Exposure = ExposureLevel.Public)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "InsertDataFile")]
    public class InsertDataFile : CommandHelper
    {
        /// <summary>
        /// Reference to the Setup container
        /// </summary>
        [Parameter()]
        public DataContainerReference Container;

        /// <summary>
        /// Inserts the data files in the specified location in the internal list. It is 0-based.
        /// </summary>
        [Parameter()]
        public int Index;

        /// <summary>
        /// The data file path
        /// </summary>
        [Parameter()]
        public string FilePath;

        /// <summary>
        /// Returns the reference to the FileData object
        /// </summary>
        [Parameter(IsReturnValue = true, EntityType = "ExternalModelFileData")]
        public Output<DataReference> FileData;

        /// <summary>
        /// Run after current settings are validated
        /// </summary>
        /// <param name="context">The command execution context.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // A path that fails this check is rejected outright in the else branch, before any
            // format check or insertion.
            if (ExternalLoad.Common.CommonHelper.IsPathValidDesignPointLocation(FilePath))
            {
                // Only the extension is tested, so a file with a supported extension is accepted
                // whatever its content; a path without an extension yields an empty string here.
                if (!ExternalModelHelper.IsSupportedFormatType(Path.GetExtension(FilePath)))
                {
                    throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("File format is not supported"));
                }

                DataReference modelData = Melmedex.ExternalLoad.Core.Addin.GetExternalModelDataReferenceFromContainer(context, this.Container);
                // The file is inserted before the design-point warning is published, so the
                // warning never blocks insertion.
                DataReference result = ExternalModelFileCommandHelper.InsertFile(context, Container, modelData, FilePath);
                // The helper appends the file; it is moved to the requested 0-based Index.
                List<DataReference> files = DataModelHelper.GetProperty<List<DataReference>>(context, modelData, "FilesData");
                files.Remove(result);
                files.Insert(Index, result);
                DataModelHelper.SetProperty<List<DataReference>>(context, modelData, "FilesData", files);
                // The return slot may arrive unset, so it is created here to make the Set call
                // below always possible.
                if (this.FileData == null)
                {
                    this.FileData = new Output<DataReference>();
                }

                // A file inside the current design point directory is still added; the user only
                // gets a warning.
                if (ExternalLoad.Common.CommonHelper.IsPathCurrentDesignPoint(FilePath))
                {
                    ErrorHelper.PublishWarningMessage(Melmedex.Core.Locale.Message.Format("Please note that it is not recommended to add files from design point working directories."));
                }

                this.FileData.Set(result);
            }
            else
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Unable to select input file from design point location."));
            }
        }

        /// <summary>
        /// Run after current settings are validated before executing the command.
        /// </summary>
        /// <param name="context">The command execution context.</param>
        public override void ValidateArguments(IFullContext context)
        {
            // Rejecting a null container first keeps GetContainerType from being called without a
            // target.
            if (this.Container == null)
            {
                throw new System.ArgumentException("Container cannot be null.");
            }
            string containertype = context.Project.GetContainerType(this.Container);
            // Same exact, case-sensitive type name as the journaling attribute, so the command
            // runs only on ExternalModelSetup containers.
            if (!containertype.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>Runs the InsertDataFile command and waits for it.</summary>
        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, int Index, string FilePath)
        {
            var command = new InsertDataFile { Container = Container, Index = Index, FilePath = FilePath, FileData = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>() };
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
            return command.FileData.Get();
        }
    }
}
