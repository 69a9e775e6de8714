/*
 * Bridges a GUI action to the edit-def-file command: it reads the container and file path from the
 * operation arguments, refuses to run without a container, then starts the command asynchronously
 * and waits for it to suspend or complete.
 */
using System;
using System.Windows;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Toolkit;
using Melmedex.CFX.Foundation.Commands;

namespace Melmedex.CFX.CFXCore.Commands
{
    #region Invoke GUI

    /// <summary>
    /// EditDefFileInCommandEditorGui
    /// </summary>
    [GuiOperation("Edit Def File in Command Editor", ImageName = "CFX", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.Default & ~AttributeOptions.ContextMenu)]
    public class EditDefFileInCommandEditorGui : ArgumentedGuiOperationBase
    {        
        #region Arguments

        /// <summary>
        /// Keys for looking up this operation's arguments in Invoke.
        /// </summary>
        public const string ContainerArgument = "Container";        
        public const string FilePathArgument = "FilePath";        
        #endregion

        /// <summary>
        /// Entry point for the operation.
        /// </summary>
        /// <param name="context">The context for the command to run.</param>
        /// <param name="args">Any arguments required.</param>
        public override void Invoke(GuiOperationContext context, GuiOperationArgs args)
        {
            // Direct casts throw InvalidCastException if an argument holds another type.
            DataContainerReference Container = (DataContainerReference)args[ContainerArgument];
            string FilePath = (string)args[FilePathArgument];

            // Only the container is checked here; a missing file is rejected later by the
            // command's Execute.
            if (Container == null)
            {
                throw new System.InvalidOperationException("Cannot invoke operation without ContainerToUpdate defined.");
            }
            // Blocks until the command suspends or finishes.
            EditDefFileInCommandEditorCommand.InvokeAsync(context.CommandContext, Container, FilePath).WaitForSuspendOrComplete(-1, true);
        }
    }

    #endregion
}
