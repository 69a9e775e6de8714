/*
 * Shows the access state of the repository copy of the current project. Invoke looks up the
 * repository object for the stored file path and builds a status line; for a versioned object it
 * also builds a version line and fetches the version history. These go to
 * AccessControlStatusDialog. GuiItemCallBack enables the menu entry only when a repository setting
 * exists and a connection is open.
 */
using com.melmedex.ingress.client.api;
using Melmedex.Core.Messaging;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Attributes;
using Melmedex.UI.Dialogs;
using Melmedex.EKM.Dialogs;
using Melmedex.EKM.Gui;
using Melmedex.EKM.Models;

namespace Melmedex.EKM.Operations
{
    [MenuEntry("File, Manage Repository Project", Priority = 1.61F)]
    [VisibilityAttribute(AttributeOptions.AllButBatch)]
    [GuiOperation("Access Control Status")]
    public class AccessControlStatusOperation : Melmedex.UI.GuiOperation
    {
        public override void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            try
            {
                string filePath = RepositoryModel.Instance.Setting.FilePath;

                // If no object is found for the path, the action ends with a warning instead of an
                // error.
                var modelObject = RepositoryModel.Instance.GetObject(filePath, true);
                if (null == modelObject)
                {
                    new MessageDialog(
                        MessageType.Warning,
                        Melmedex.Core.Locale.Message.Format("This action is not applicable at current conditions. Please recheck the item's visibility of this action.")).ShowDialog();
                    return;
                }

                // The checked-out user name is read once and used by both the versioned branch and
                // the locked branch.
                string checkedOutUser = Repository.GetCheckedOutUserName(modelObject);
                string versionControlStatus = string.Empty;

                var statusString = Melmedex.Core.Locale.Message.Format("Status: ");
                {
                    // Branch order matters. A versioned object always reports its check-out state,
                    // even if it is also locked, so the locked message is reached only for
                    // unversioned objects.
                    if (modelObject.IsUnderVersionControl())
                    {
                        if (string.IsNullOrEmpty(checkedOutUser))
                        {
                            statusString += Melmedex.Core.Locale.Message.Format("Under version control, not checked out");
                        }
                        else
                        {
                            statusString += Melmedex.Core.Locale.Message.Format("Under version control, checked out by ") + checkedOutUser;
                        }

                        // The version line is two object properties joined by a dot. It stays
                        // empty for unversioned objects, so the dialog then receives an empty
                        // string.
                        versionControlStatus = Melmedex.Core.Locale.Message.Format("Current version number: ") + modelObject.GetProperty("__vm-bn__") + "." + modelObject.GetProperty("__vm-vn__");
                    }
                    else if (Repository.IsLocked(modelObject))
                    {
                        statusString += Melmedex.Core.Locale.Message.Format("Locked by ") + checkedOutUser;
                    }
                    else
                    {
                        statusString += Melmedex.Core.Locale.Message.Format("Default permission");
                    }
                }

                // Version history is fetched only for a versioned object; otherwise null is passed
                // to the dialog.
                if (modelObject.IsUnderVersionControl())
                {
                    new AccessControlStatusDialog(statusString, versionControlStatus, RepositoryModel.Instance.Repository.GetVersionHistory(filePath)).ShowDialog();
                }
                else
                {
                    new AccessControlStatusDialog(statusString, versionControlStatus, null).ShowDialog();
                }
            }
            catch (ConnectionClosedException)
            {
                // Only a closed connection is handled here; any other exception leaves Invoke.
                GuiUtility.ShowDisconnectedMessage();
            }
        }

        public override void GuiItemCallBack(Melmedex.UI.GuiInformationContext context)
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
