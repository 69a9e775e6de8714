/*
 * Takes the repository project named by the shared RepositoryModel setting out of version control.
 * Invoke validates the path through RemoveFromVersionControlCommand, shows the confirmation
 * dialog, and runs the command synchronously only on Yes. A closed connection shows the
 * disconnected message, and any other exception shows an error dialog carrying its message.
 * GuiItemCallBack repeats the validation with false as the second argument, enabling the item only
 * when a setting exists and the check does not throw.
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
    /// Operation for removing a repository project from version control.
    /// </summary>
    [GuiOperationAttribute("Remove from Version Control..."),
    VisibilityAttribute(AttributeOptions.View | AttributeOptions.NonViewMode),
    MenuEntryAttribute("File, Manage Repository Project", Priority = 1.66f)]
    public class RemoveFromVersionControlOperation : GuiOperation
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public RemoveFromVersionControlOperation()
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
                // Validation comes first, so an invalid path reaches the error dialog without the
                // user being asked to confirm anything.
                RemoveFromVersionControlCommand.ThrowIfInvalid(RepositoryModel.Instance.Setting.FilePath, true);
                if (DialogResult.Yes == GuiUtility.GetRemoveFromVersionControlDialog().ShowDialog())
                    RemoveFromVersionControlCommand.InvokeAndWait(context.CommandContext, RepositoryModel.Instance.Setting.FilePath);
            }
            catch (ConnectionClosedException)
            {
                // This catch is placed before the general Exception catch, as C# requires for the
                // more specific type.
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
                RemoveFromVersionControlCommand.ThrowIfInvalid(RepositoryModel.Instance.Setting.FilePath, false);
            }
            catch
            {
                // An exception of any type from the check is swallowed, and the item stays
                // disabled without any dialog being shown.
                return;
            }

            context.Enabled = true;
        }

        #endregion
    }
}
