/*
 * Context-menu operation that enables updating of the selected Icepak setup cell by invoking
 * UpdateEnableCommand on its data container. The item shows only when a setup cell is selected. It
 * is enabled only when the first component of that container is in the Unknown state, which is
 * read through the schematic component queries each time the menu item is displayed.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.IcePak.Core;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.IceUtils;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataModel;
using Melmedex.IcePak.Commands;
using Melmedex.UI.Standard;

namespace Melmedex.IcePak.GUI
{
    /// <summary>
    /// Update the component.
    /// </summary>
    [GuiOperation("Enable Update",
          ImageName = "toLightningYellow",
          AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 90.1f, IsDefault = false)]
    [Visibility(AttributeOptions.VisibleInBaseCells)]
    public class UpdateEnable : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members

        void IGuiOperation.Invoke(GuiOperationContext context)
        {
            DataContainerReference systemRef = GUIFilters.GetAddinDataContainer(context.View, Melmedex.IcePak.Core.Addin.ContainerInfo.SetupContainerType);
            string coord = null;
            string disp = null;
            Addin.GetSystemCoordAndDisplayText(context, systemRef, out coord, out disp);

            UpdateEnableCommand.InvokeAndWait(context.CommandContext, systemRef);
        }

        /// <summary>
        /// Visible and Enabled are set separately. A hidden item leaves Enabled untouched, and a
        /// visible item is enabled only for the Unknown state.
        /// </summary>
        void IGuiOperationContainer.GuiItemCallBack(GuiInformationContext guiContext)
        {
            bool visible = GUIFilters.IsCellSelected(guiContext.View, Melmedex.IcePak.Core.Addin.ContainerInfo.SetupContainerType);

            guiContext.Visible = visible;

            if (visible)
            {
                DataContainerReference systemRef = GUIFilters.GetAddinDataContainer(guiContext.View, Melmedex.IcePak.Core.Addin.ContainerInfo.SetupContainerType);

                // Only the first component returned for the container decides the state checked
                // below.
                var children = GetComponentsForContainerQuery.InvokeAndWait(guiContext.QueryContext, systemRef, false);
                ComponentState compState = GetComponentStateQuery.InvokeAndWait(guiContext.QueryContext, children[0]);

                // only if component is ready to update.
                if (compState.State == Melmedex.ProjectSchematic.State.Unknown)
                    guiContext.Enabled = true;
                else
                    guiContext.Enabled = false;
            }
        }

        #endregion

    }

}
