/*
 * Empties the SupportingFiles list of a file data property in an ExternalLoadSetup container. Each
 * listed entry's file is unregistered, then disassociated from the container once its reference
 * count reaches zero. The entry's File is then cleared. Last, the property's list is replaced with
 * an empty one. The static InvokeAndWait builds the command and blocks until it has run.
 */
namespace Melmedex.ExternalLoad.Core.Commands.Standard
{
    using System;
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.Locale;
    using Melmedex.ExternalLoad.Common.DataModel;
    using Melmedex.ExternalLoad.Core.DataModel;
    using Melmedex.ProjectSchematic.Commands;

    /// <summary>
    /// Unregisters and dissassocites file from the container
    /// </summary>
    [Command("RemoveSupportingFiles", Namespace = "ExternalLoad",
        Exposure = ExposureLevel.None)]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup",
        "ExternalLoadFileDataProperty",
        nameof(RemoveSupportingFiles))]
    public class RemoveSupportingFiles : CommandHelper
    {
        /// <summary>
        /// FileDataProperty that needs to be modified
        /// </summary>
        [Parameter]
        public DataReference FileDataProperty;

        /// <inheritdoc/>
        public override void ExecuteCommand(IFullContext context)
        {
            var supportingFiles = DataModelHelper.GetProperty<List<DataReference>>(context, this.FileDataProperty, "SupportingFiles");

            foreach (var supportingFileReference in supportingFiles)
            {
                var supportingFile = DataModelHelper.GetProperty<DataReference>(context, supportingFileReference, "File");
                // Unregistering comes first so that the ReferenceCount read next already reflects
                // this removal.
                UnregisterFileCommand.InvokeAndWait(context, supportingFile, null, false);
                // The count is read through CurrentContext's query context instead of the context
                // passed in.
                var referenceCount = DataModelHelper.GetProperty<long>(CurrentContext.AsQueryContext, supportingFile, "ReferenceCount");
                // If the count is above zero, the file is still referenced elsewhere and stays
                // associated with the container. For example, a count of 1 after unregistering
                // skips disassociation.
                if (referenceCount == 0)
                {
                    DisassociateFileWithContainerCommand.InvokeAndWait(context, supportingFile, this.FileDataProperty.Container);
                }

                // The entry's File is nulled even when the file stays associated, so no entry
                // points at the unregistered file.
                DataModelHelper.SetProperty<DataReference>(context, supportingFileReference, "File", null);
            }

            // The list is replaced with a new empty list rather than edited in place. With an
            // empty list the loop does nothing and only this assignment happens.
            DataModelHelper.SetProperty<List<DataReference>>(context, this.FileDataProperty, "SupportingFiles", new List<DataReference>());
        }

        /// <inheritdoc/>
        public override void ValidateArguments(IFullContext context)
        {
            // Only the property's container is checked here; the property must already be set for
            // this line to be reached.
            if (this.FileDataProperty.Container == null)
            {
                throw new ArgumentException("Container cannot be null.");
            }

            var containerType = context.Project.GetContainerType(this.FileDataProperty.Container);
            // Exact match on the setup container type, the same rule ResetSetup applies.
            if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>Runs the RemoveSupportingFiles command and waits for it.</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            var command = new RemoveSupportingFiles { FileDataProperty = FileDataProperty };
            // WillBeWaitedFor is set because Wait() blocks the caller on this invocation right
            // away.
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
        }
    }
}
