/*
 * Provides the import operation, which asks for an .aqdb file, and its menu-state callback. Invoke
 * opens a file dialog in the last directory recorded under "AQWA:" plus the class name, and
 * records the chosen file under the same key when the dialog returns OK. GuiItemCallBack shows the
 * item only while an AqwaModel container is selected and enables it through
 * GUIAddin.ShouldEnableImport, except for a shared Cell.
 */
using System;
using Melmedex.AQWA.Commands;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;

namespace Melmedex.AQWA.GUI
{
    /// <summary>
    /// Activate Setup File Loading operation implementation.
    /// </summary>
    [GuiOperation("Import AQWAWB Project...", ImageName = "import")]
    public class ActivateSetupFileLoading : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invokes the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            int     iSelectFlags   = 10;
            // This key must match the one passed to AddFile below, so the next dialog reopens
            // where the last file was picked.
            string  lastDirectory  = RecentlyUsedFilesManager.GetLastDirectory("AQWA:" + this.GetType().Name);
            string  selectedFilename = "";

            // selectedFilename is filled by reference and is read only when the result is OK.
            DialogResult selection = FileDialog.ShowOpenDialog(null, lastDirectory, StaticGuiStrings.sc_SelectionFilter, iSelectFlags, ref selectedFilename);
            if (selection == DialogResult.OK)
            {
                DataContainerReference modelDataContainer = GUIAddin.GetModelDataContainer(context.View, context.Project);
                RecentlyUsedFilesManager.AddFile(selectedFilename, "AQWA:" + this.GetType().Name);
            }

        }

        /// <summary>
        /// Gui info callback for this operation.
        /// Sets visibility and enabled state.
        /// </summary>
        /// <param name="context">Context.</param>
        public void GuiItemCallBack(Melmedex.UI.GuiInformationContext context)
        {
            bool visible = false;
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference modelDataContainer = GUIAddin.GetModelDataContainer(context.View, context.QueryContext.Project);
            if (modelDataContainer != null)
            {
                visible = true;
            }
            context.Visible = visible;
            
            context.Enabled = GUIAddin.ShouldEnableImport(context, modelDataContainer);
            Melmedex.Core.DataModel.DataReference entity = context.View.GetSingleUISelection<Melmedex.Core.DataModel.DataReference>();
            // A single selected Cell that the schematic query reports as shared overrides the
            // enable state set just above, so these two assignments must stay in this order.
            if (entity != null && entity.Type.Equals("Cell")&& Melmedex.ProjectSchematic.Queries.IsComponentSharedQuery.InvokeAndWait(context.QueryContext, (Melmedex.Core.DataModel.DataReference)entity) == true)
            {
                context.Enabled = false;
            }

        }
     }
}
