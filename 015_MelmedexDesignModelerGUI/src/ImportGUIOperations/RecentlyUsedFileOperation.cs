/*
 * Adds the recently used geometry files list to the Import Geometry menu, reusing the base class's
 * import behavior and showing the list only while the selected geometry container has no file yet.
 */
using Melmedex.UI.Interfaces;
using Melmedex.UI.Attributes;
using Melmedex.UI;
using Melmedex.Core.Locale;
using Melmedex.Core.Commands;
using Melmedex.Core.Messaging;
using Melmedex.Core.Events;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using Melmedex.DesignModeler.Core;
using Melmedex.DesignModeler.Utilities.CAD;
namespace Melmedex.DesignModeler.GUI.ImportGUIOperations
{
    [GuiOperation("Import Geometry")]
    [RecentlyUsedFiles("GeometryFileType",HasBrowse=false,HasRepository=true)]
    [ContextMenu(Priority = 4.5f)]


    public class RecentlyUsedFileOperation : RecentGeometryFilesOperation
    {
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            RecentGeometryFilesOperation.DetermineVisibility(context, false);

            // Any disabled state, including the one DetermineVisibility sets for a sharing slave
            // selection, also hides the entry.
            if (context.Enabled==false)
            {
                context.Visible=false;
            }
        }
    }
}
