/*
 * Releases exclusive control of the repository project named by the shared RepositoryModel
 * setting. Invoke validates the path through UnlockCommand, asks the user to confirm, and runs the
 * unlock command synchronously only on Yes. A closed connection shows the disconnected message,
 * and any other failure shows an error dialog with the exception text. GuiItemCallBack runs the
 * same validation with its second argument false, so the item is enabled only when a setting
 * exists and the check does not throw.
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
    /// Operation for releasing exclusive control of a repository project.
    /// </summary>
    [VisibilityAttribute(AttributeOptions.View | AttributeOptions.NonViewMode),
    GuiOperationAttribute("Release Exclusive Control..."),
    MenuEntryAttribute("File, Manage Repository Project", Priority = 1.64f)]
    public class ReleaseExclusiveControlOperation : GuiOperation
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ReleaseExclusiveControlOperation()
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
                // error dialog without prompting the user.
                UnlockCommand.ThrowIfInvalid(RepositoryModel.Instance.Setting.FilePath, true);
                if (DialogResult.Yes == GuiUtility.GetReleaseExclusiveControlDialog().ShowDialog())
                    UnlockCommand.InvokeAndWait(context.CommandContext, RepositoryModel.Instance.Setting.FilePath);
            }
            catch (ConnectionClosedException)
            {
                // This catch precedes the general Exception catch, as C# requires for a more
                // specific exception type.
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
            // The item starts disabled, so each early return leaves it greyed out.
            context.Enabled = false;

            if (!RepositoryModel.Instance.Setting.Exist)
                return;

            try
            {
                // This is the same check as in Invoke but with false as the second argument, and
                // any exception from it only keeps the item disabled.
                UnlockCommand.ThrowIfInvalid(RepositoryModel.Instance.Setting.FilePath, false);
            }
            catch
            {
                return;
            }

            context.Enabled = true;
        }

        #endregion
    }
}
