using Melmedex.DesignXplorer.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Opens the ROM Builder cell's ROM folder in the ROM viewer (the cell's update message sends
    /// the user to this entry).
    /// </summary>
    [ToggleVisibilityContainerType("Melmedex.DesignXplorer.Commands.Addin:RomBuilder")]
    [ContextMenuEntry(Priority = 12.05f, IsDefault = false)]
    [ApplicableView("ProjectSchematic")]
    [Visibility(AttributeOptions.SingleSelection | AttributeOptions.NoRestriction, Feature = "DesignXplorer.RomBuilder")]
    [GuiOperation("Open in ROM Viewer", IsNestableOperation = true)]
    public class OpenInROMViewer : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            IComponentSelection selection = context.View.GetSingleUISelection<IComponentSelection>();
            if (selection == null || selection.Container.ContainerFailedToLoad())
                return;
            // The ROM files are written to the cell's snapshot folder (the builder's output directory).
            ROMViewerUtilities.RunROMViewer(RomBuilderUtilities.GetSnapshotPath(context.CommandContext, selection.Container));
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
                return;
            IComponentSelection selection = context.View.GetSingleUISelection<IComponentSelection>();
            if (selection == null)
                context.Visible = false;
            else if (selection.Container.ContainerFailedToLoad())
                context.Enabled = false;
        }
    }
}
