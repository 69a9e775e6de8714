using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.ExternalLoad.Common;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ExternalModel.Core.DataModel;
using System.IO;
using Melmedex.Utilities;

namespace Melmedex.ExternalModel.Core.Commands
{
    /// <summary>
    /// Unregisters and dissassocites a file from the container
    /// </summary>
    [Command("RemoveSupportingFile", Exposure = ExposureLevel.Deprecated, Namespace = "ExternalModel")]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ExternalModelFileDataProperty", "RemoveSupportingFile")]
    public partial class RemoveSupportingFile : CommandHelper
    {
        /// <summary>
        /// FileDataProperty that needs to be modified
        /// </summary>
        [Parameter]
        public DataReference FileDataProperty;
        
        /// <summary>
        /// Identifier of the support file to remove
        /// </summary>
        [Parameter]
        public string FileIdentifier;
        
        /// <summary>
        /// Execute command method
        /// </summary>
        /// <param name="context">Context to run the command in</param>
        public override void ExecuteCommand(IFullContext context)
        {
            List<DataReference> files = DataModelHelper.GetProperty<List<DataReference>>(context, FileDataProperty, "SupportingFiles");
            foreach (DataReference file in files.ToArray())
            {
                DataReference fileRef = DataModelHelper.GetProperty<DataReference>(context, file, "File");
                string fileIdentifier = DataModelHelper.GetProperty<String>(context, file, "FileIdentifier");
                if (fileIdentifier == FileIdentifier)
                {
                    // The file is unregistered before its ReferenceCount is read, so the count
                    // reflects the removal of this entry.
                    UnregisterFileCommand.InvokeAndWait(context, fileRef, null, false);

                    // The count is read through the query context, so it shows the state after the
                    // unregister call above.
                    long refCount = DataModelHelper.GetProperty<long>(CurrentContext.AsQueryContext, fileRef, "ReferenceCount");
                    // The file is dissociated from the setup container only when no reference is
                    // left, so a file that other entries still share stays attached.
                    if (refCount == 0)
                    {
                        DisassociateFileWithContainerCommand.InvokeAndWait(context, fileRef, this.FileDataProperty.Container);
                    }
                    // The File link is cleared before the entry is dropped, so the removed entry
                    // no longer points at the file.
                    DataModelHelper.SetProperty<DataReference>(context, file, "File", null);
                    // The loop does not stop at the first match. If several entries share the
                    // identifier, each one is unregistered, cleared and removed from the list.
                    files.Remove(file);
                }
            }
            // The property is set again with the changed list so the data model records the
            // removal.
            DataModelHelper.SetProperty<List<DataReference>>(context, FileDataProperty, "SupportingFiles", files);
        }

        /// <summary>
        /// Validate the arguments given to the command
        /// </summary>
        /// <param name="context">Context to run the command in</param>
        public override void ValidateArguments(IFullContext context)
        {
            // FileDataProperty must not be null, because reading its Container here would
            // otherwise throw a NullReferenceException before this check runs.
            if (FileDataProperty.Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            string type = context.Project.GetContainerType(FileDataProperty.Container);
            if (!type.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>Runs the RemoveSupportingFile command and waits for it.</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty, string FileIdentifier)
        {
            var command = new RemoveSupportingFile { FileDataProperty = FileDataProperty, FileIdentifier = FileIdentifier };
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
        }
    }
}
