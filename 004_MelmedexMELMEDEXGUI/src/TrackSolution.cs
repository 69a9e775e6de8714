/*
 * Adds a "Track Solution..." GUI command that starts the nlhist program belonging to the running
 * application's version, setting its working directory to the active MELMEDEX directory of the
 * selected setup's data container. GuiItemCallBack shows the command only while a MELMEDEX setup
 * is selected in the schematic view and its solution is running, and Invoke then launches the
 * process.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.MELMEDEX.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using System.Diagnostics;
using System.IO;
using System.Security.Permissions;
using Melmedex.Utilities;

namespace Melmedex.MELMEDEX.GUI
{
    [ValidationAttribute(new[] { 10003 })]
    [GuiOperationAttribute("Track Solution...", ImageName = "MELMEDEX", AllowNestedOperations = false, IsNestableOperation = true)]
    [VisibilityAttribute(AttributeOptions.RibbonButton | AttributeOptions.MenuItem | AttributeOptions.ToolbarButton)]
    [ContextMenuEntryAttribute(Priority = 1.006f)]
    public class TrackSolution : IGuiOperation, IGuiOperationContainer
    {
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void Invoke(GuiOperationContext context)
        {
            // get sub-folder path
            string result_path = PathHelper.MelmedexBinDirectory;
            // On Unix the program is looked up in the parent folder of the bin directory; on other
            // platforms it is looked up in the bin directory itself.
            if (ApplicationConfiguration.DefaultConfiguration.IsUnix)
            {
                // go one level up; we want to point at trackmonitor parent folder (not bin)
                result_path = Directory.GetParent(result_path).FullName;
            }
            // The program name is "nlhist" followed by the application's version string, so a
            // version string V gives the name nlhistV.
            result_path = Path.Combine(result_path, "nlhist" +
                ApplicationConfiguration.DefaultConfiguration.VersionInfo.
                VersionString);
            ProcessStartInfo proc_info = new ProcessStartInfo(result_path);

            // get the result directory
            var containerReference = GUIFilters.GetMELMEDEXDataContainer(context.View);
            // The container's unique system directory name picks the per-container folder that the
            // active MELMEDEX addin directory path is built from.
            var directoryName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait((IQueryContext)context.CommandContext, containerReference);
            var activeDirectoryPath = context.Project.FileManager.GetActiveAddinDirectoryPath(directoryName, "MELMEDEX");
            proc_info.WorkingDirectory = activeDirectoryPath;
            Process.Start(proc_info);
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // The item starts hidden so that each early return below leaves it hidden.
            context.Visible = false;
            bool visible = GUIFilters.IsMELMEDEXSetupSelected(context.View) && GUIFilters.IsSchematicView(context.View);
            if (!visible)
                return;

            var container = GUIFilters.GetMELMEDEXDataContainer(context.View);

            if (container == null)
                return;

            // Even with a setup selected, the command stays hidden unless the solution for that
            // container is currently running.
            var isSolutionRunning = IsMelmedexRunning.InvokeAndWait(context.QueryContext, container);

            context.Visible = isSolutionRunning;
        }
    }
}
