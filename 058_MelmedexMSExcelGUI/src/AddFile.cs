/*
 * Adds an Excel workbook to an Excel setup entity and controls when that menu item appears. Invoke
 * finds the target setup in one of two ways: from a selected Analysis container, where it reads
 * the container's first MSExcelSetup reference under a read lock, or from a directly selected
 * MSExcelSetup reference. It then runs the add-file command with the path from GetPath and waits
 * for it. If the command reports an error, a dialog shows that error with help on naming ranges.
 * GuiItemCallBack resolves the container in the same way and enables the item only when Excel is
 * installed and the container holds no MSExcelFile yet.
 */
using System;
using System.Text;
using Melmedex.UI.Toolkit;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.UI.Standard;
using Melmedex.UI.Views;
using Melmedex.UI.Attributes;
using Melmedex.UI;
using Melmedex.Utilities;
using Melmedex.MSExcel.Core;

namespace Melmedex.MSExcel.GUI
{
    [GuiOperation("Add File", ImageName = "excelfile", IsNestableOperation = true)]
    [RecentlyUsedFiles("MicrosoftExcelFileType",
        FileFilter = "Excel Worksheets (*.xlsx;*.xlsm;*.xls)|*.xlsx;*.xlsm;*.xls| All Files(*)|*",
        ImageName = "excelfile")]
    [ContextMenu()]
    public class AddFile : RecentlyUsedFilesOperation
    {
        public override void Invoke(GuiOperationContext context)
        {
            DataReference setup = null;

            // Check to see if an Analysis container is selected
            DataContainerReference selectedContainer = GetSelectedContainerByEntityType(context.View, context.Project);
            // Analysis container selection takes precedence; a selected setup reference is only
            // considered when no Analysis container is selected.
            if (selectedContainer != null)
            {
                
                using (context.CommandContext.ContainerReadLock(selectedContainer))
                {
                    // Only the first MSExcelSetup reference in the container is used, and the read
                    // lock covers just this lookup, not the command run below.
                    setup = context.Project.GetDataReferencesByType(selectedContainer, "MSExcelSetup")[0];
                }
                
            }
            else
            {
                DataReference selectedSetupReference = context.View.GetSingleUISelection<DataReference>();
                if ((selectedSetupReference != null) && (selectedSetupReference.Type == "MSExcelSetup"))
                {
                    setup = selectedSetupReference;
                }
            }

            if (setup != null)
            {
                Melmedex.Core.Commands.Output<string> ret = new Output<string>();
                // The command writes an error message into ret; a null or empty string means the
                // file was added and nothing is shown.
                Commands.AddFileInvoker.InvokeAndWait(context.CommandContext, setup, GetPath(), ret);

                string err = ret.Get();
                if (string.IsNullOrEmpty(err))
                {
                    return;
                }
                // A non-empty message is shown as an error dialog, followed by instructions on
                // naming ranges with the Parameter Key prefix and reloading.
                ShowNoRangeErrorMessage(err);
            }
        }

        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // Hidden by default, so the item stays invisible unless a container can be resolved
            // below.
            context.Visible = false;

            DataContainerReference container = GetSelectedContainerByEntityType(context.View, context.QueryContext.Project);

            if (container == null)
            {
                // Add file only applies to Excel setup data 
                DataReference setup = context.View.GetSingleUISelection<DataReference>();
                if (setup != null && setup.Type == "MSExcelSetup")
                {
                    // A directly selected setup is mapped to its own container, so both selection
                    // paths feed the same container check.
                    container = setup.Container;
                }
            }



            if (container != null)
            {
                context.Visible = true;
                // Visible but disabled when the Excel connection reports that Excel is not
                // installed.
                context.Enabled = Singleton<ExcelConnection>.Instance.Installed;
                // If there is already a file then Add is disabled
                using (context.QueryContext.ContainerReadLock(container))
                {
                    // Any existing MSExcelFile in the container disables Add, so this operation
                    // adds at most one file per container.
                    if (context.QueryContext.Project.GetDataReferencesByType(container, "MSExcelFile").Count > 0)
                        context.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Returns the first selected container whose type is the Excel Analysis type, or null when
        /// none matches; both callers treat null as "no Analysis selected".
        /// </summary>
        private static DataContainerReference GetSelectedContainerByEntityType(View view, IReadDataModel project)
        {
            UISelection<DataContainerReference> selectedContainers = view.GetSelection<DataContainerReference>();

            return selectedContainers.Items.Find(t => { return project.GetContainerType(t).Equals("Melmedex.MSExcel.Core.Addin:Analysis"); });

        }

        /// <summary>
        /// Builds the dialog text as the error message, a blank line, then the help text, and shows
        /// it over the active frame window with a single OK button.
        /// </summary>
        internal static void ShowNoRangeErrorMessage(string errorMessage)
        {
            // Prepare the help message 
            string helpMessage = Message.Format("In order to expose Excel ranges as parameters in Workbench, edit the worksheet in the Excel application " +
                    "(right-click the Analysis component and select 'Open file in Excel') and name the ranges representing the input and output parameters " +
                    "(right-click on a cell and select 'Name a Range...'). The name must be prefixed with the value of the Parameter Key property (note that this could be an " +
                    "empty string to retrieve all named ranges). Once this is done, Reload the file (right-click on the file node and select 'Reload').");
            
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(errorMessage);
            sb.AppendLine();
            sb.AppendLine(helpMessage);

            // Show the message
            MessageBox.Show(((FrameWindow)UIManager.Instance.ActiveWindow).Window, sb.ToString(), 
                Message.Format("MELMEDEX Workbench"), 
                MessageBoxType.Error, 
                MessageBoxButtons.OK, 
                MessageBoxDefaultButton.Button1);
        }



    }

}
