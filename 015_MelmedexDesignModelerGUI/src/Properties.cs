using Melmedex.UI.Attributes;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.DesignModeler.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;

namespace Melmedex.DesignModeler.GUI
{
    /// <summary>
    /// Top level operation that will provide access to the container's data.
    /// </summary>
    [GuiOperation("Properties")]
    [Visibility(AttributeOptions.LocalComponentSelected | AttributeOptions.ProjectTreeView | AttributeOptions.ComponentSelectionDefined)]
    [ContextMenuEntry(Priority = 4.62f)]
    public class Properties : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members

        /// <summary>
        /// This is a method that performs the work of the command.
        /// </summary>
        /// <param name="context"></param>
        public void Invoke(GuiOperationContext context)
        {
        }
        #endregion

        #region IGuiOperationContainer Members

        /// <summary>
        /// This method is called to specify the menu tree for this command
        /// </summary>
        /// <param name="context"></param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // This result is never used; the entry is hidden whatever the selection.
            bool isGeometryContainerSelected = Addin.IsGeometryContainerSelected(context.View, context.QueryContext.Project);
            


            // Invoke is empty, so hiding the entry keeps a menu item that does nothing out of
            // view.
            context.Visible = false;
        }
       
        #endregion
    }
}
