using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.IcePak.Commands;
using Melmedex.IcePak.Core;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Standard;
using Melmedex.ProjectSchematic;
using Melmedex.IceUtils;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.IcePak.GUI
{
    /// <summary>
    /// Shared by the folder and the .tzr import operations; the two type keys keep their
    /// recent-file lists apart.
    /// </summary>
    internal class GuiImportProjectHelper
    {
        public static string ImportableProjectType = "ImportedIcepakProject";
        public static string ImportableProjectTzrType = "ImportedIcepakProjectTzr";
        /// <summary>
        /// Imports an Icepak project into the selected system and opens it for editing.
        /// </summary>
        /// <param name="context">The UI context.</param>
        /// <param name="path">The path.</param>
        public static void ImportProject(GuiOperationContext context, string path)
        {
            // Get Component selection..
            IComponentSelection selection = context.View.GetSingleUISelection<IComponentSelection>();

            // Assumes a selection exists; both callers return early when it is null.
            DataContainerReference system = selection.Container;

            // The project is imported before the coordinate lookup and the editor launch, so the
            // tool opens on the imported data.
            ImportCommand.InvokeAndWait(context.CommandContext, system, path);

            string coord = null;
            string disp = null;
            Addin.GetSystemCoordAndDisplayText(context, system, out coord, out disp);

            // now invoke IPK GUI 
            EditCommand.InvokeAndWait(context.CommandContext, system, true, coord);
        }

        /// <summary>
        /// Enables the operation.
        /// </summary>
        /// <param name="guiContext">The gui context.</param>
        /// <returns></returns>
        public static bool IsImportProjectVisible(Melmedex.UI.GuiInformationContext guiContext)
        {
            // Cell exactly one selected cell?
            bool isVisible = GUIFilters.IsCellSelected(guiContext.View, Melmedex.IcePak.Core.Addin.ContainerInfo.SetupContainerType);
            // No further checks when no setup cell is selected.
            if (!isVisible)
                return isVisible;

            // Check if Setup cell is empty.
            isVisible = GUIFilters.IsProjectEmpty(guiContext.View, Melmedex.IcePak.Core.Addin.ContainerInfo.SetupContainerType,
                                                  Melmedex.IcePak.Core.Addin.ContainerInfo.SystemName,
                                                  Melmedex.IcePak.Core.Addin.IcepakProjectName,
                                                  "model*");

            // if we didn't find a model, still check for a log

            if (isVisible)
                isVisible = GUIFilters.IsProjectEmpty(guiContext.View, Melmedex.IcePak.Core.Addin.ContainerInfo.SetupContainerType,
                                                      Melmedex.IcePak.Core.Addin.ContainerInfo.SystemName,
                                                      Melmedex.IcePak.Core.Addin.IcepakProjectName,
                                                      "*.log");
            // Visible only when the project folder holds neither "model*" nor "*.log" files, so an
            // import cannot overwrite existing work.
            return isVisible;
        }

    }
}
