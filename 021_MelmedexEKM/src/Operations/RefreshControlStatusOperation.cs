/*
 * Works out whether the repository copy of the current project is newer than the local one and
 * stores the answer in RepositoryModel's RepositoryProjectChanged flag. It does nothing without an
 * open connection. It finds the project by the setting's file path, converts the repository's
 * last-modified date to UTC and compares it with the setting's stored RepositoryTime. Failures
 * leave the flag as it was and show either the disconnected message or an error dialog.
 */
using System;

using Melmedex.Core.Commands;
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
    /// Operation for refreshing exclusive control status.
    /// </summary>
    [GuiOperationAttribute("Refresh Control Status"),
    VisibilityAttribute(AttributeOptions.NonView),
    MenuEntryAttribute("File, Manage Repository Project", Priority = 1.602f)]
    public class RefreshControlStatusOperation : GuiOperation
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public RefreshControlStatusOperation()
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

            if (!RepositoryModel.Instance.IsConnectionOpen())
                return;

            try
            {
                // If the project is missing from the repository this throws, and the general catch
                // shows it as an error.
                var obj = CommandHelper.ThrowIfNotFound(RepositoryModel.Instance.Setting.FilePath, true);

                // The repository date is converted to UTC before it is compared with the stored
                // time.
                System.DateTime dt = RepositoryModel.Instance.Repository.GetLastModifiedDate(obj).ToUniversalTime();
                RepositoryModel.Instance.RepositoryProjectChanged = Repository.IsRepositoryFileNewer(dt, RepositoryModel.Instance.Setting.RepositoryTime);

            }
            catch (ConnectionClosedException)
            {
                // When the connection closes mid-check, the flag is left untouched.
                GuiUtility.ShowDisconnectedMessage();
            }
            catch (Exception ex)
            {
                new Melmedex.UI.Dialogs.MessageDialog(Melmedex.Core.Messaging.MessageType.Error, Melmedex.Core.Locale.Message.Format("Error"), ex.Message).ShowDialog();
            }
        }

        #endregion
    }
}
