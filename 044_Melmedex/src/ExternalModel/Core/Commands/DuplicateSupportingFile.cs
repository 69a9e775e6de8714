/*
 * Copies supporting files of an external model file entry. ExecuteCommand reads the
 * FileDataProperty object behind FileData and walks its SupportingFiles list. For each entry whose
 * FileIdentifier matches the parameter, it calls InsertSupportFile with that entry's Location,
 * passing FileData and its container. ValidateArguments runs first and rejects a null container or
 * one whose type is not the ExternalModelSetup type.
 */
using Melmedex.ExternalModel.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.ExternalModel.Core.Commands
{
    [Command("DuplicateSupportingFile", Namespace = "ExternalModel", Exposure = (ExposureLevel)3)]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ExternalModelFileDataProperty", "DuplicateSupportingFile")]
    public class DuplicateSupportingFile : CommandHelper
    {
        /// <summary>
        /// FileDataProperty that needs to be modified
        /// </summary>
        [Parameter()]
        public Melmedex.Core.DataModel.DataReference FileData;

        /// <summary>
        /// Each supporting file's FileIdentifier is compared with this value using string ==, so
        /// the match is ordinal and case-sensitive. Every matching entry is copied, so two matches
        /// give two inserts.
        /// </summary>
        [Parameter()]
        public string FileIdentifier;

        /// <summary>
        /// Run after current settings are validated
        /// </summary>
        /// <param name="context">The command execution context.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            var fileDataObject = DataModelHelper.GetProperty<Melmedex.Core.DataModel.DataReference>(context, this.FileData, "FileDataProperty");
            // The list comes from the resolved file data object, while the inserts below go to
            // FileData itself.
            var supportFileListReference = DataModelHelper.GetProperty<List<Melmedex.Core.DataModel.DataReference>>(context, fileDataObject, "SupportingFiles");
            foreach (Melmedex.Core.DataModel.DataReference item in supportFileListReference)
            {
                ExternalModelSupportingFileData supportingFileData = context.Project.TryBind<ExternalModelSupportingFileData>(item);
                string filePath = DataModelHelper.GetProperty<string>(context, supportingFileData.File, "Location");
                if (supportingFileData.FileIdentifier == this.FileIdentifier)
                {
                    // Each insert is waited for before the loop moves to the next entry.
                    InsertSupportFile.InvokeAndWait(context, this.FileData.Container, this.FileData, filePath);
                }
            }
        }

        /// <summary>
        /// Run after current settings are validated before executing the command.
        /// </summary>
        /// <param name="context">The command execution context.</param>
        public override void ValidateArguments(IFullContext context)
        {
            if (this.FileData.Container == null)
            {
                throw new System.ArgumentException("Container cannot be null.");
            }
            // The type comparison is exact and case-sensitive. Any type other than
            // ExternalModelSetup stops the command before ExecuteCommand runs.
            string containertype = context.Project.GetContainerType(this.FileData.Container);
            if (!containertype.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
    }
}
