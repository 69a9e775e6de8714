/*
 * Provides the Files view's Import File menu and its Import onto Schematic sub-entry.
 * ImportFileGUI is the menu container and is visible and enabled for every context. ImportAction's
 * callback shows the entry only in the Files view with exactly one selected file whose FileType
 * name is CFXSolverResults, CFXPreCase or CFXSolverInput. Invoke repeats that file-type test,
 * reads the file's Location and type under a container read lock, and runs the import command with
 * them.
 */
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// Import File - Gui Element
    /// </summary>
    [GuiOperation("Import File")]
    [Visibility(AttributeOptions.Versioned | AttributeOptions.Customizable | AttributeOptions.Paper)]
    [ApplicableView("Files")]
    [Menu(Priority = 80.0f)]
	public class ImportFileGUI : IGuiOperationContainer
	{
		#region IGuiItemCallBackHandler Members

		public void GuiItemCallBack(GuiInformationContext context)
		{
            // This chained assignment sets both flags to true, so the menu never depends on the
            // selection.
            context.Visible = context.Enabled = true;
		}
		#endregion
	}

    /// <summary>
    /// Gui Operation for Import File Action, shows valid definition for context import. <see cref="ImportAction" />
    /// </summary>
    [GuiOperation("Import onto Schematic")]
    [ApplicableView("Files")]
    [ContextMenuEntry(MenuLocationString="Import File", Priority=42.1f)]
    [Visibility(AttributeOptions.Versioned | AttributeOptions.Customizable | AttributeOptions.Paper)]
    public class ImportAction : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Handle the Invoke
        /// </summary>
        /// <param name="context">The Gui context for which the actions needs to be performed</param>
        public void Invoke(GuiOperationContext context)
        {
            Selection<DataReference> selection = context.View.GetSelection<DataReference>();
            // With anything other than exactly one selected item, the command does nothing.
            if (selection.Count == 1)
            {
                // This stays empty when the file has no FileType, so the type check below fails
                // and nothing is imported.
                string fileType = "";
                DataReference fileTypeRef = null;
                string fileLocation;
                DataReference selection_item = selection.Items[0];
                IReadDataModel dataModel = context.CommandContext.Project;
                // The properties are read under the read lock of the file's own container; the
                // import runs after the lock is released.
                using(context.CommandContext.ContainerReadLock(selection_item.Container))
                {
                    string fileName = dataModel.GetProperty(selection_item, "FileName") as string;
                    fileTypeRef = dataModel.GetProperty(selection_item, "FileType") as DataReference;
                    if (fileTypeRef != null)
                    {
                        fileType = fileTypeRef.Name;
                    }
                    fileLocation = dataModel.GetProperty(selection_item, "Location") as string;
                }
                // only do import for these file types
                if ((fileType == "CFXSolverResults") ||
                    (fileType == "CFXPreCase") ||
                    (fileType == "CFXSolverInput"))
                {
                    // The monitor is created with interrupt and abort both switched off before it
                    // is handed to the import command.
                    Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor = new UI.ProgressMonitor();
                    progressMonitor.CanInterrupt = false;
                    progressMonitor.CanAbort = false;
                    // The file type reference itself is passed, not its name, along with the
                    // location.
                    ImportFileCommand.InvokeAndWait(context.CommandContext,
                        progressMonitor,
                        fileLocation,
                        fileTypeRef);
                }
            }
        }

        /// <summary>
        /// Callback which calculates whether the import should be visible
        /// </summary>
        /// <param name="context">The Gui context for which the actions needs to be performed</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // The entry starts hidden and disabled, so each early return leaves it off.
            context.Visible = false; context.Enabled = false;
            if (context.View.Name != "Files")
            {
                return;
            }
            string fileType = string.Empty;
            DataReference fileTypeRef;
            Selection<DataReference> selection = context.View.GetSelection<DataReference>();
            Selection<string> selectedFileType = context.View.GetSelection<string>();
            DataReference selection_item;
            // With zero or several selected items, fileType stays empty and matches no case below;
            // two selected CFXPreCase files, for example, still leave the entry off.
            if (selection.Count == 1)
            {
                selection_item = selection.Items[0];
                fileTypeRef = DataModelHelper.GetProperty<DataReference>(context.QueryContext, selection_item, "FileType");
                if (fileTypeRef == null)
                {
                    return;
                }
                fileType = fileTypeRef.Name;
            }
            // These are the same three file types that Invoke accepts, so both lists must be kept
            // in step.
            switch (fileType)
            {
                case "CFXSolverResults":
                case "CFXPreCase":
                case "CFXSolverInput":
                    {
                        context.Visible = true;
                        context.Enabled = true;
                    }
                    break;
            }
        }
    }
}
