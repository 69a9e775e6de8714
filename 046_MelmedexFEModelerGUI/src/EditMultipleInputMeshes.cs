using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Standard;
using Melmedex.UI.Workspaces;

namespace Melmedex.FEModeler.GUI
{
    /// <summary>
    /// Opens new tabbed view with Outline.
    /// </summary>
    [GuiOperation("Manage Input Meshes", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 4.6f)]
    [Visibility(AttributeOptions.Toolbar | AttributeOptions.MainMenu |
                AttributeOptions.ContextMenu)]
    public class EditMultipleInputMeshes : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Initializes a new instance of the EditMultipleInputMeshes class.
        /// </summary>
        public EditMultipleInputMeshes()
        {
        }

        /// <summary>
        /// Resets the workspace and shows the Outline view instead of the Property view.
        /// </summary>
        /// <param name="context">The context accessible by this operation.</param>
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            // The workspace is reset first so the views activated below start from the default
            // layout.
            ResetWorkspace reset = new ResetWorkspace();
            reset.Invoke(context);
            // The second argument picks which view is shown, so the Data view ends up active
            // rather than Property.
            Workspace.ActivateView("Property", false);
            Workspace.ActivateView("Data", true);
        }

        /// <summary>
        /// Sets availability of context menu item.
        /// </summary>
        /// <param name="guiInformation">Container for retrieving information related to the current gui state as needed for the guiItem.</param>
        public void GuiItemCallBack( Melmedex.UI.GuiInformationContext guiInformation )
        {
            // Same visibility rule as Edit, so both entries appear together.
            guiInformation.Visible = Addin.IsFEMContainerSelected( guiInformation.View ) &&
                                     Addin.IsSchematicView( guiInformation.View );
        }
    }
}
