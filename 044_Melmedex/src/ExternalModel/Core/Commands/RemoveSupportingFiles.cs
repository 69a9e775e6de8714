/*
 * Removes every supporting file recorded on an external-model file data property. For each entry
 * it unregisters the file, disassociates it from the owning container only once its reference
 * count reaches zero, and clears the entry's File link. It then writes the emptied list back to
 * the property. ValidateArguments requires a non-null container whose type matches the
 * external-model setup type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Utilities;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using System.IO;
using Melmedex.ExternalModel.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalModel.Core.Commands
{
/// <summary>
/// Unregisters and dissassocites a file from the container
/// </summary>
[Command("RemoveSupportingFiles", Namespace="ExternalModel", Exposure= ExposureLevel.Internal)]
[DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ExternalModelFileDataProperty", "RemoveSupportingFiles")]
public class RemoveSupportingFiles: CommandHelper
{
    /// <summary>
    /// FileDataProperty that needs to be modified
    /// </summary>
    [Parameter]
    public DataReference FileDataProperty;
    
    #region Overrides of Command

    /// <summary>
    /// Executes the command.
    /// </summary>
    /// <param name="context">The context.</param>
    public override void ExecuteCommand(IFullContext context)
    {
        List<DataReference> recordedFiles = context.GetProperty<List<DataReference>>(FileDataProperty, "SupportingFiles"); 
        DataReference fileID = null; 
        foreach (var recordedFile in recordedFiles)
        {
            fileID = context.GetProperty<DataReference>(recordedFile, "File"); 
            // Unregistering comes first so that the ReferenceCount read next already reflects this
            // removal.
            UnregisterFileCommand.InvokeAndWait(context, fileID, null, false); 
            // A zero count means nothing else still references the file, so it can be detached
            // from the container; any other value leaves the association in place.
            long refCount = CurrentContext.AsQueryContext.GetProperty<long>(fileID, "ReferenceCount"); 
            if (refCount == 0)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(context, fileID, FileDataProperty.Container); 
            }
            // The entry object stays, but its File link is set to null.
            context.SetProperty<DataReference>(recordedFile, "File", null); 
        }
        // If the list was already empty, the loop does nothing and this write-back still stores an
        // empty list.
        recordedFiles.Clear(); 
        context.SetProperty(FileDataProperty, "SupportingFiles", recordedFiles); 
    }

    /// <summary>
    /// Validates the arguments.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <exception cref="System.InvalidOperationException">Invalid Parameter Argument: The container type does not match the expected type.</exception>
    public override void ValidateArguments(IFullContext context)
    {
        // This check comes before the type lookup, which needs a container.
        if (FileDataProperty.Container == null)
        {
            throw new ArgumentException("Container cannot be null."); 
        }
        var containerType = context.Project.GetContainerType(FileDataProperty.Container);         
        // The type must match this string exactly, or validation fails.
        if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
        {
            throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }
    }

    #endregion
}
}
