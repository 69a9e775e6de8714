using System;

using Melmedex.CFX.Foundation.Commands;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.UI.Attributes;
using Melmedex.UI;
using Melmedex.ProjectSchematic.View;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.WBDBMigrate;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Toolkit;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// Shown everywhere except menus, so this opens only through toolbars, shortcuts or other entry
    /// points that supply the arguments.
    /// </summary>
    [Visibility(AttributeOptions.All & ~AttributeOptions.Menus)]
    [GuiOperation("Edit Run in Progress", ImageName = "CFX", AllowNestedOperations = true)]
    public class EditRunInProgressGui : ArgumentedGuiOperationBase
    {
        /// <summary>
        /// Name of the Container argument.
        /// </summary>
        public const string ContainerArgument = "Container";
        /// <summary>
        /// Name of the Directory argument.
        /// </summary>
        public const string DirectoryArgument = "DirectoryPath";
        /// <summary>
        /// Name of the PerformBackup argument.
        /// </summary>
        public const string PerformBackupArgument = "PerformBackup";

        /// <summary>
        /// Invokes the user interface action with the specified arguments.
        /// </summary>
        /// <param name="args">The arguments needed to invoke.</param>
        /// <param name="context">The context in which the operation is invoked.</param>
        public override void Invoke(GuiOperationContext context, GuiOperationArgs args)
        {
            // The casts assume the caller filled all three arguments with these types; a missing
            // or wrongly typed PerformBackup throws here before the null check below.
            DataContainerReference container = (DataContainerReference)args[ContainerArgument];
            bool performBackup = (bool)args[PerformBackupArgument];
            string directoryPath = (string)args[DirectoryArgument];
            // Only Container is checked here; the command itself rejects a DirectoryPath that does
            // not exist.
            if (container == null)
                throw new InvalidOperationException("Cannot invoke operation without Container defined.");
            //Run the command
            using (context.CommandContext.DisableRecording())
                Melmedex.CFX.Foundation.Commands.EditRunInProgressCommand.
                                              InvokeAsync(context.CommandContext,
                                                          container,
                                                          performBackup,
                                                          directoryPath).WaitForSuspendOrComplete(-1, true);           
        }
    }
}
