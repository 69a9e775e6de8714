/*
 * Two context-menu operations: one launches a fresh Forte session for a selected Forte setup, and
 * the other opens a solver dialog for a selected ICE container. Each visibility callback sets
 * visibility from the current selection and copies it into a static flag.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ForteAddin.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;

namespace Melmedex.ForteAddin.GUI
{
    [GuiOperation("Edit...", ShortcutKeys = Keys.Alt | Keys.E, AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 4.8f, IsDefault = true)]
    [Visibility(AttributeOptions.MultiSelectAllowed | AttributeOptions.MultiSelectRestrictedToSingle | AttributeOptions.Editable)]
    public class LaunchForte : IGuiOperation, IGuiOperationContainer
    {

        public static bool visible = false;

        /// <summary>
        /// Set by reference in GuiItemCallBack and read by Invoke, so Invoke launches with the
        /// value from the last visibility check.
        /// </summary>
        public static int Component = 1;

        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference container;
            Melmedex.Core.DataModel.DataReference dataRef;
            // Only the container from this lookup is passed on to the launch command.
            Addin.GetSetupDataRefAndDataContainerRef(out container, out dataRef, null);
            LaunchForteSessionFresh.InvokeAndWait(context.CommandContext, container, Component);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = Addin.IsForteSetupContainerSelected(context.View, context.QueryContext.Project, ref Component);
            visible = context.Visible;
        }
    }
    [GuiOperation("Simulation Setttings...", ShortcutKeys = Keys.Alt | Keys.E, AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 4.8f, IsDefault = true)]
    [Visibility(AttributeOptions.MultiSelectAllowed | AttributeOptions.MultiSelectRestrictedToSingle | AttributeOptions.Editable)]

    public class LaunchSetSolver : IGuiOperation, IGuiOperationContainer
    {
        public static bool visible = false;

        public void GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = Addin.IsICEContainerSelected(context.View, context.QueryContext.Project);
            visible = context.Visible;
        }

        public void Invoke(GuiOperationContext context)
        {
            // The dialog opens only when the solver type is 2; for any other value Invoke does
            // nothing.
            if(Melmedex.ICEngine.ICUtility.getsolverType() == 2)
            {
                var ICE_win = new Melmedex.ICEngine.GUI.ICESolverDialog();
                ICE_win.ShowDialog();
            }
        }
    }
}
