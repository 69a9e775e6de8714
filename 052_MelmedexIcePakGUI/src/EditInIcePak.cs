using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.IcePak.Commands;
using Melmedex.IcePak.Core;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Standard;
using Melmedex.IceUtils;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Commands;

namespace Melmedex.IcePak.GUI
{
    /// <summary>
    /// The edit command. Opens Icepak for the selected system (called from an Icepak system context menu).
    /// </summary>
    [Visibility(AttributeOptions.VisibleInBaseCells)]  
    [GuiOperation("Edit...",
           ImageName = "Icepak",
           AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 4.1f, IsDefault = true)]
    public class EditInIcePak : IGuiOperation, IGuiOperationContainer
    {

        #region IGuiOperation Members

        /// <summary>
        /// Invokes this operation on the specified data contexts.
        /// </summary>
        /// <param name="context">The data contexts.</param>
        public void Invoke(GuiOperationContext context)
        {
            // Resolves the setup container of the selected system; the menu is only shown when
            // such a cell is selected.
            DataContainerReference systemRef = GUIFilters.GetAddinDataContainer(context.View, Melmedex.IcePak.Core.Addin.ContainerInfo.SetupContainerType);
            string coord = null;
            string disp = null;
            // The display text is fetched but only the coordinate is passed on.
            Addin.GetSystemCoordAndDisplayText(context, systemRef, out coord, out disp);

            IProgressMonitor monitor = new Melmedex.UI.ProgressMonitor();

            // Blocks until the edit command returns; true is passed through to the command
            // unchanged.
            EditCommand.InvokeAndWait(context.CommandContext, monitor, systemRef, true, coord);
        }

        /// <summary>
        /// Called when the GUI item is about to be displayed.
        /// </summary>
        /// <param name="guiContext">The GUI information context.</param>
        public void GuiItemCallBack(GuiInformationContext guiContext)
        {
            // Shown only when exactly a setup cell of this system is selected.
            guiContext.Visible = GUIFilters.IsCellSelected(guiContext.View, Melmedex.IcePak.Core.Addin.ContainerInfo.SetupContainerType);
        }

        #endregion


    }
}
