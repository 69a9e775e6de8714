/*
 * Adds a checkable View menu entry that shows or hides the workspace's root scene graph view.
 * GuiItemCallBack makes the entry visible and enabled only while the current tab uses the
 * SystemCouplingWorkpage layout, and it sets the check mark from the view's visibility. Invoke
 * flips that visibility by activating or deactivating the view by name.
 */
namespace Melmedex.MultiphysicsCoupling.GUI.GUIOperations
{
    using Melviren.SceneGraph.View;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Interfaces;
    using Melmedex.UI.Views;
    using Melmedex.UI.Workspaces;
    using Melmedex.UI;
    using Melmedex.MultiphysicsCoupling.GUI.GUIOperations;

    [GuiOperation("System Coupling Chart", IsNestableOperation = true)]
    [Visibility(AttributeOptions.ProjectLoaded | AttributeOptions.WorkspaceLoaded | AttributeOptions.DesignPointSynchronized | AttributeOptions.DesignPointPartial)]
    [Preferences("SystemCouplingChart", AttributePreferences.Visible | AttributePreferences.Enabled)]
    [MenuEntry("View", Priority = 104.986f)]
    public class SCSceneView : IGuiOperation, IGuiOperationContainer
    {
        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (context == null)
            {
                return;
            }

            // The entry stays hidden and disabled unless the workpage test below passes.
            context.Visible = context.Enabled = false;

            if (context.Workspace == null
                || context.Workspace.CurrentTab == null
                || context.Workspace.CurrentTab.Owner == null)
            {
                return;
            }

            try
            {
                // Any exception from the layout or view lookup is absorbed. The entry then keeps
                // whatever state it held when the exception occurred.
                if (context.Workspace.CurrentTab.AssociatedLayout == "SystemCouplingWorkpage")
                {
                    context.Visible = context.Enabled = true;
                    //Show hide
                    var sceneView = context.Workspace.GetView(Addin.RootSceneViewName, true) as SceneGraphView;
                    if (sceneView != null)
                        context.Checked = sceneView.Visible;
                    else
                        context.Checked = false;
                }
            }
            catch
            {

            }


            return;
        }



        public void Invoke(GuiOperationContext context)
        {
            // If the view cannot be found as a scene graph view, nothing happens. Otherwise its
            // current visibility decides whether to deactivate or activate it.
            var sceneView = context.Workspace.GetView(Addin.RootSceneViewName, true) as SceneGraphView;
            if (sceneView != null)
            {
                if (sceneView.Visible)
                {
                    Workspace.DeactivateView(Addin.RootSceneViewName);
                }
                else
                {
                    Workspace.ActivateView(Addin.RootSceneViewName);
                }
            }
            return;
        }
    }
}
