/*
 * Declares a Quick Help GUI operation with attributes for the file menu, the toolbar and the
 * context menu. Its item callback sets the item invisible every time it runs, whatever the
 * selection.
 */
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.Core.Commands;
using Melmedex.DesignModeler.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;
using Melmedex.Core.Locale;
using Melmedex.DesignModeler.Core;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.DesignModeler.Core.Queries;
using Melmedex.Addins.Infrastructure.StaticHelpers;


namespace Melmedex.DesignModeler.GUI
{
    [Visibility(AttributeOptions.FileMenu | AttributeOptions.Toolbar)]
    [GuiOperation("Quick Help")]
    [ContextMenuEntry(Priority = 53.71f)]
    public class DMQuickHelp : IGuiOperation, IGuiOperationContainer
    {
        #region Interface - IGuiOperation

        public void Invoke(GuiOperationContext context)
        {
            MessageBox.Show("Under Construction: Quick Help");
        }

        /// <summary>
        /// Sets only Visible, so Enabled, Text and Image keep whatever values the context already
        /// holds.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // hiding it because it does not add functionality and it is confusing
            context.Visible = false;
        }

        #endregion

        #region Data Members
        #endregion

        #region Properties
        #endregion

        #region Methods

        #endregion
    }
}
