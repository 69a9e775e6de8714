using System;

using Melmedex.Core.Commands;
using Melmedex.EKM.Commands;
using Melmedex.EKM.Dialogs;
using Melmedex.EKM.Models;
using Melmedex.EKM.Gui;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Dialogs;
using Melmedex.Utilities;
using Melmedex.UI.Toolkit;

using com.melmedex.ingress.client.api;

namespace Melmedex.EKM.Operations
{
    /// <summary>
    /// Operation for launching Melmedex Electronics EKM Web UI
    /// </summary>
    [GuiOperationAttribute("Launch EKM Web Client...", ImageName = "BrowseEKM"),
     VisibilityAttribute(AttributeOptions.View | AttributeOptions.NonViewMode),
     MenuEntryAttribute("File", Priority = 1.9f)]
    public class LaunchWebUiOperation : EkmGuiOperation
    {
        #region Constructors 

        /// <summary>
        /// Constructor.
        /// </summary>
        public LaunchWebUiOperation()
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
                // get all connections
                var connectionNames = ConnectionFactory.GetConnectionNames();

                // if only 1 connection, no need to display connection picker dialog
                if (connectionNames.Count == 1)
                {
                    // only 1 connection, use the URL
                    OpenUrl(connectionNames[0], context);
                    // With exactly one connection its URL is used even when no connection is
                    // currently open.
                    return;
                }

                // if already connected, don't display connection picker dialog, use the existing url
                if (RepositoryModel.Instance.IsConnectionOpen())
                {
                    // An open connection wins over the picker when two or more connections are
                    // configured.
                    OpenUrl(RepositoryModel.Instance.ConnectionName, context);
                    return;
                }

                // if no connection
                if (connectionNames.Count == 0)
                {
                    // need to create a connection, display the create connection dialog
                    if (GuiUtility.ShowDialog(new CreateConnectionWizard()) != DialogResult.OK)
                        return;

                    // if after createing a connection, connection is not still open, return
                    if (!RepositoryModel.Instance.IsConnectionOpen())
                        return;

                    // don't display connection picker dialog if only one connection and there was a connection as result of create connection
                    OpenUrl(RepositoryModel.Instance.ConnectionName, context);
                }
                // count of connections is >=2, launch connection picker dialog
                else
                {
                    // The picker is a shared singleton, so its CurrentConnectionName is read only
                    // after an OK result.
                    if (LaunchWebUiConnectionPickerDialog.Instance.ShowDialog() != DialogResult.OK)
                        return;
                    OpenUrl(LaunchWebUiConnectionPickerDialog.Instance.CurrentConnectionName, context);
                }

            }
            catch (Exception ex)
            {
                // Errors from connection lookup or URL building surface here; the launch itself is
                // asynchronous, so its failures do not come back to this handler.
                MessageDialog dialog = new MessageDialog(Melmedex.Core.Messaging.MessageType.Error, ex.Message);
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Sets the state of the operation based on the current application state.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = true;
        }

        /// <summary>
        /// Launches Url for Electronics EKM WebUI 
        /// </summary>
        /// <param name="connectionName">Connection Name</param>
        /// <param name="context">The context.</param>
        private void OpenUrl(string connectionName, GuiOperationContext context)
        {
            // gets the connection details
            ConnectionDetails details = ConnectionFactory.GetConnectionDetails(connectionName);

            // open the webUI
            var targetUrl = details.GetLocation().ToString();
            // Fire and forget: the menu handler returns without waiting for the browser to open.
            LaunchWebUiCommand.InvokeAsync(context.CommandContext, targetUrl);
        }
        #endregion
    }
}
