using Melmedex.EKM.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.EKM.Gui;

using com.melmedex.ingress.connector.model;

namespace Melmedex.EKM.Operations
{
    /// <summary>
    /// Operation for getting controlled access to an repository project.
    /// </summary>
    [GuiOperationAttribute("Manage Repository Project"),
    VisibilityAttribute(AttributeOptions.View | AttributeOptions.NonViewMode),
    Menu(MenuLocationString = "File", Priority = 1.7f)]
    public class ManageRepositoryProjectOperation : IGuiOperationContainer
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ManageRepositoryProjectOperation()
        {
        }

        /// <summary>
        /// Sets the state of the operation based on the current application state.
        /// </summary>
        /// <param name="context">The context.</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // The container is always shown, but its children are only reachable while it is
            // enabled.
            context.Visible = true;
            // Disabled during a cache transfer or when the current project has no repository
            // setting.
            context.Enabled = !Models.FileTransferEventAdapter.Instance.IsCacheTransferInProgress && Models.RepositoryModel.Instance.Setting.Exist;
        }
    }
}
