/*
 * Adds the recently used geometry files list to the Replace Geometry menu, sharing the base
 * class's import logic and differing only in its visibility test.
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
using Melmedex.Core.DataModel;
namespace Melmedex.DesignModeler.GUI.ReplaceGUIOperations
{
    [GuiOperation("Replace Geometry")]
    [RecentlyUsedFiles("GeometryFileType",HasBrowse=false,HasRepository=true)]
    [ContextMenu(Priority = 4.6f)]
    

    public class RecentlyUsedFileOperation : RecentGeometryFilesOperation
    {
        public override void GuiItemCallBack(GuiInformationContext context)
        {
            // Passing true shows the list only when the container already has a geometry file.
            RecentGeometryFilesOperation.DetermineVisibility(context, true);
        }
    }
}
