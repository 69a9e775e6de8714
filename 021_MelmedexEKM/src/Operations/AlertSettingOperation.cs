/*
 * Lets the user edit repository alert settings for the current project's repository object. Invoke
 * finds the object for the stored path and shows AlertSettingDialog. On OK it sends the alert
 * flags and the email address from RepositoryModel.Instance.AlertSetting through two commands in
 * sequence. GuiItemCallBack enables the entry when a setting exists and a connection is open.
 */
namespace Melmedex.EKM.Operations
{
    using Melmedex.Core.Messaging;
    using Melmedex.EKM.Commands;
    using Melmedex.EKM.Dialogs;
    using Melmedex.EKM.Gui;
    using Melmedex.EKM.Models;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Dialogs;
    using Melmedex.UI.Toolkit;
    using com.melmedex.ingress.client.api;

    [MenuEntry("File, Manage Repository Project", Priority = 1.62F)]
    [VisibilityAttribute(AttributeOptions.AllButBatch)]
    [GuiOperation("Alert Setting...")]
    public class AlertSettingOperation : Melmedex.UI.GuiOperation
    {
        public override void Invoke(GuiOperationContext context)
        {
            try
            {
                string filePath = RepositoryModel.Instance.Setting.FilePath;

                var modelObject = RepositoryModel.Instance.GetObject(filePath, true);
                // A missing object ends the action with a warning, and no dialog is shown.
                if (null == modelObject)
                {
                    new MessageDialog(
                        MessageType.Warning,
                        Melmedex.Core.Locale.Message.Format("This action is not applicable at current conditions. Please recheck the item's visibility of this action.")).ShowDialog();
                    return;
                }

                AlertSettingDialog dialog = new AlertSettingDialog(modelObject);
                // Any result other than OK leaves the alerts unchanged.
                if (DialogResult.OK != dialog.ShowDialog())
                {
                    return;
                }
                
                // The flags are read from the model's AlertSetting after the dialog closes, not
                // from the dialog object.
                RepositoryAlertSetting setting = RepositoryModel.Instance.AlertSetting;
                
                // The object's view path is sent with four flags: modified, download, version
                // control and lifecycle alerts. The email follows in a separate command.
                SetAlertsCommand.InvokeAndWait(context.CommandContext, modelObject.GetViewPath(),
                    setting.GetReceiveModifiedAlerts(), setting.GetReceiveDownloadAlerts(), setting.GetReceiveVersionControlAlerts(), setting.GetReceiveLifecycleAlerts());
               
                SetEmailCommand.InvokeAndWait(context.CommandContext, RepositoryModel.Instance.AlertSetting.Email);
            }
            catch (ConnectionClosedException)
            {
                // Only ConnectionClosedException is caught. If SetAlertsCommand throws anything
                // else, SetEmailCommand does not run and the exception leaves Invoke.
                GuiUtility.ShowDisconnectedMessage();
            }
        }
        
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // Default
            context.Enabled = false;

            // Ignition
            if (false == RepositoryModel.Instance.Setting.Exist)
            {
                return; // async exit
            }
            if (false == RepositoryModel.Instance.IsConnectionOpen()) 
            {
                return; // async exit
            }

            context.Enabled = true;
        }
    }
}
