using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Utilities;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.ExternalModel.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalModel.Core.Commands
{
/// <summary>
/// When you modify an External Model system's data file outside of the Workbench and you need to cause the Workbench to re-read the data file.
/// </summary>
[Command("RereadDataFiles", Namespace="ExternalModel")]
[DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "RereadDataFiles")]
public class RereadDataFiles: CommandHelper
{
    /// <summary>
    /// The container the command will operate on
    /// </summary>
    [Parameter]
    public DataContainerReference Container;
    
    #region Overrides of Command

    /// <summary>
    /// Executes the command.
    /// </summary>
    /// <param name="context">The context.</param>
    public override void ExecuteCommand(IFullContext context)
    {
        // Marking every data file dirty first makes the scan treat them all as changed, which
        // forces a re-read even when timestamps suggest nothing changed.
        ExternalModelHelper.SetAllFileDataDirtyFlag(context, Container); 
        // The scan runs after the flags are set and blocks until done, so the command returns only
        // once the files are rescanned.
        ScanForFileChanges.InvokeAndWait(context, Container); 
    }

    /// <summary>
    /// Validates the arguments.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <exception cref="System.InvalidOperationException">Invalid Parameter Argument: The container type does not match the expected type.</exception>
    public override void ValidateArguments(IFullContext context)
    {
        // A null container is rejected before its type is looked up.
        if (Container == null)
        {
            throw new ArgumentException("Container cannot be null."); 
        }
        var containerType = context.Project.GetContainerType(Container);         
        // The type string must match exactly, so other container types fail validation.
        if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
        {
            throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }
    }
    #endregion
}
}
