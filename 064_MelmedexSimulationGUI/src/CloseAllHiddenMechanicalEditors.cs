using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;

namespace Melmedex.Simulation.GUI
{
    /// <summary>
    /// Context-menu operation, shown only for a selected mechanical system and only while beta
    /// options are enabled.
    /// </summary>
    [GuiOperation("Close All Hidden Mechanical Editors (Beta)", AllowNestedOperations = true)]
    [VisibilityAttribute(AttributeOptions.Application | AttributeOptions.Singleplot | AttributeOptions.Multiplot | AttributeOptions.Desktop | AttributeOptions.Explorer)]
    [ContextMenuEntry(Priority = 1090.9f)]
    public class CloseAllHiddenMechanicalEditors : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members

        public void Invoke(GuiOperationContext context)
        {
            // With no application client connected there are no editors to close, so the operation
            // does nothing.
            if (Core.Addin.StaticHelper.ApplicationClient != null)
            {
                Core.Addin.StaticHelper.ApplicationClient.CloseAllHiddenMechanicalEditors(false);
            }
        }

        /// <summary>
        /// Visibility is decided afresh on each menu query; Visible is always assigned so an
        /// earlier true cannot linger.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // make available only when a mechanical system is selected because it needs the mechanical system to
            // find any hidden mechanical editor singletons
            // also, make it only available when beta options are enabled
            if (GetFirstMechanicalSystemReference(context.View) != null && OptionsHelper.ShowBetaOptions)
            {
                context.Visible = true;
            }
            else
            {
                context.Visible = false;
            }
        }

        #endregion IGuiOperation Members

        /// <summary>
        /// Returns the first selected reference that is a system whose base name is SYS, or null
        /// when the selection holds none.
        /// </summary>
        private static DataReference GetFirstMechanicalSystemReference(View v)
        {
            // Retrieve the selection
            UISelection<DataReference> UiSelection = v.GetSelection<DataReference>();

            // Loop through the selected items
            foreach (DataReference DataRef in UiSelection)
            {
                // Both the type and the base name must match exactly; the comparison is ordinal
                // and case sensitive.
                if (DataRef.Type.Equals("System") && DataRef.BaseName.Equals("SYS"))
                    return DataRef;
            }
            return null;
        }
    }
}
