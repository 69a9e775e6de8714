using Melmedex.EKM.Dialogs;
using Melmedex.EKM.Gui;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;

namespace Melmedex.EKM.Operations
{
    /// <summary>
    /// Operation for managing repository connections.
    /// </summary>
    [GuiOperationAttribute("Manage Connections", ImageName = "manageConnections", AllowNestedOperations = true),
    VisibilityAttribute(AttributeOptions.View | AttributeOptions.NonViewMode),
    MenuEntryAttribute("File", Priority = 1.8f)]
    public class ManageConnectionsOperation : GuiOperation
    {
        #region Constructors


        /// <summary>
        /// Constructor.
        /// </summary>
        public ManageConnectionsOperation()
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
            // Stand-alone mode is set on every call because the dialog is a shared instance.
            ManageConnectionDialog.Instance.SetStandAloneMode(true);
            // OK from the manage dialog means a new connection was asked for, so the wizard opens
            // only in that case.
            if (ManageConnectionDialog.Instance.ShowDialog() == DialogResult.OK)
                GuiUtility.ShowDialog(new CreateConnectionWizard());
        }

        /// <summary>
        /// Sets the state of the operation based on the current application state.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = true;
        }

        #endregion
    }
}
