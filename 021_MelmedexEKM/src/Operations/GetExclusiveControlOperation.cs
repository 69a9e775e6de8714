/*
 * Takes exclusive control of the repository project whose path is held in the shared
 * RepositoryModel setting. Invoke validates that path through LockCommand, asks the user to
 * confirm, and runs the lock command synchronously only when the answer is Yes. A closed
 * connection shows the disconnected message, and any other failure shows an error dialog with the
 * exception text. GuiItemCallBack repeats the same validation with its second argument false, so
 * the menu item is enabled only when a setting exists and that check does not throw.
 */
using System;

using Melmedex.EKM.Commands;
using Melmedex.EKM.Dialogs;
using Melmedex.EKM.Gui;
using Melmedex.EKM.Models;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Toolkit;

using com.melmedex.ingress.client.api;

namespace Melmedex.EKM.Operations
{
    /// <summary>
    /// Operation for obtaining exclusive control of a repository project.
    /// </summary>
    [VisibilityAttribute(AttributeOptions.View | AttributeOptions.NonViewMode),
    GuiOperationAttribute("Get Exclusive Control..."),
    MenuEntryAttribute("File, Manage Repository Project", Priority = 1.63f)]
    public class GetExclusiveControlOperation : GuiOperation
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public GetExclusiveControlOperation()
        {
        }

        #endregion

        #region Functions

        /// <summary>
        /// Performs the operation.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void Invoke(GuiOperationContext context)
        {
            try
            {
                // Validation runs before the confirmation dialog, so an invalid path ends in the
                // error dialog below without asking the user anything.
                LockCommand.ThrowIfInvalid(RepositoryModel.Instance.Setting.FilePath, true);
                if (DialogResult.Yes == GuiUtility.GetExclusiveControlDialog().ShowDialog())
                    LockCommand.InvokeAndWait(context.CommandContext, RepositoryModel.Instance.Setting.FilePath);
            }
            catch (ConnectionClosedException)
            {
                // This catch comes before the general Exception catch because C# rejects a more
                // specific catch placed after a broader one.
                GuiUtility.ShowDisconnectedMessage();
            }
            catch (Exception ex)
            {
                var dialog = new MessageDialog(Core.Messaging.MessageType.Error, Core.Locale.Message.Format("Error"), ex.Message);
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Sets the state of the operation based on the current application state.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // The item starts disabled, so every early return below leaves it greyed out.
            context.Enabled = false;

            if (!RepositoryModel.Instance.Setting.Exist)
                return;

            try
            {
                LockCommand.ThrowIfInvalid(RepositoryModel.Instance.Setting.FilePath, false);
            }
            catch
            {
                // An exception of any type from the check is swallowed and only keeps the item
                // disabled; the callback never shows a dialog.
                return;
            }

            context.Enabled = true;
        }

        #endregion
    }
}
