/*
 * A context-menu operation that opens the selected analysis container's Excel file in Excel.
 * Invoke and GuiItemCallBack both resolve the single container selected in the ProjectSchematic
 * view and look up its MSExcelFile references under a read lock. The callback hides the item when
 * there is no such file and disables it when ExcelConnection does not report Excel as installed.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.Utilities;
using Melmedex.MSExcel.Core;
using Melmedex.Core.DataModel;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic.View;


namespace Melmedex.MSExcel.GUI
{
    [ToggleVisibilityContainerType("Melmedex.MSExcel.Core.Addin:Analysis")]
    [Visibility(AttributeOptions.DuringEditing | AttributeOptions.DuringSimulation | AttributeOptions.AfterRestoreFromArchive)]
    [ToggleVisibilityEntityType("MSExcelFile")]
    [GuiOperation("Open File in Excel", ImageName = "excelapp")]
    [ContextMenuEntry(Priority = 12.1f, IsDefault = false)]
    [ApplicableView("ProjectSchematic")]
    [ApplicableView("Data")]

    public class OpenInExcel : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// If the view, the selection or a file is missing, Invoke returns without doing anything.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            ProjectSchematicView view = context.View.Workspace.GetView("ProjectSchematic", true) as ProjectSchematicView;
            if (view == null)  
                return;
            var selection = view.GetSingleUISelection<DataContainerReference>();
            if (selection == null )
                return;
            ReadOnlyCollection<DataReference> children;
            using (context.CommandContext.ContainerReadLock(selection))
                children = context.Project.GetDataReferencesByType(selection, "MSExcelFile");
            if (children.Count == 0)
                return;
            // Only the first file reference is opened, even when the container holds several.
            Singleton<ExcelConnection>.Instance.OpenInApplication(context.CommandContext, children[0]);
        }

        /// <summary>
        /// An item that is already hidden stays hidden. Otherwise the item is hidden first and
        /// shown again only after every check passes, so each early return leaves it invisible.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            if (!context.Visible)
                return;
            context.Visible = false;
            ProjectSchematicView view = context.View.Workspace.GetView("ProjectSchematic") as ProjectSchematicView;
            if (view == null) 
                return;
            var selection = view.GetSingleUISelection<DataContainerReference>();
            if (selection == null)
                return;
            using (context.QueryContext.ContainerReadLock(selection))
            {
                if (context.QueryContext.Project.GetDataReferencesByType(selection, "MSExcelFile").Count < 1)
                    return;
            }

            context.Visible = true;
            // The item is shown whenever a file exists, but it is clickable only when
            // ExcelConnection reports Excel as installed.
            context.Enabled = Singleton<ExcelConnection>.Instance.Installed;
            return;
        }
    
    }
}
