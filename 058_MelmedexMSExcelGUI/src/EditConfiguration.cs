/*
 * Opens the Excel workpage for the Analysis container selected in the project schematic view,
 * creating the workpage first if it does not exist. It returns without acting when the schematic
 * view is not open, nothing single is selected, or the selection is not an Analysis container.
 */
using System;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Workspaces;
using Melmedex.UI.Views;

namespace Melmedex.MSExcel.GUI
{
    [GuiOperation("Edit Configuration", ImageName = "Edit")]
    [Visibility(AttributeOptions.EditMenuItem | AttributeOptions.LeftPanelMenuItem)]
    [ToggleVisibilityContainerType(SubLayout)]
    [ContextMenuEntry(Priority = 12f, IsDefault = true)]
    [ApplicableView("ProjectSchematic")]
    public class EditConfiguration : GuiOperation
    {
        /// <summary>
        /// Same Analysis type string that AddFile matches when it looks for selected containers.
        /// </summary>
        internal const string SubLayout = "Melmedex.MSExcel.Core.Addin:Analysis";

        public override void Invoke(GuiOperationContext context)
        {
            ProjectSchematicView chemView = (context.Workspace.GetView("ProjectSchematic", false) as ProjectSchematicView);
            if (chemView == null)
            {
                return;
            }
            DataContainerReference selected = chemView.GetSingleUISelection<DataContainerReference>();
            if (selected == null)
            {
                return;
            }
            if (selected.Type == SubLayout)
            {
                if (!Workspace.WorkpageExists(Addin.MSExcellWorkpage))
                {
                    Workspace.CreateWorkpage(Addin.MSExcellWorkpage, Workspace.BasicViews);
                }
                // Activation passes the selected container and a fixed key string along with the
                // workpage name.
                Workspace.ActivateWorkpage(Addin.MSExcellWorkpage, selected, "MSExcel_MagicKey");
            }
        }
    }
}
