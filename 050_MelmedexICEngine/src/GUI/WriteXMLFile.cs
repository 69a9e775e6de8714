/*
 * Adds a menu operation that writes setup settings to a file path the user chooses.
 * GuiItemCallBack decides whether the entry is shown: it is visible only when
 * ICUtility.isBetaFlag() is true and Addin reports a setup container selected, and the result is
 * copied into the static visible field. Invoke needs a project schematic view and a single
 * selection that is not a sharing slave. It then asks for a save path, looks up the setup data
 * container reference and runs ICEWriteSetupSetting, waiting for it to finish.
 */
using System;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Attributes;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;
using Melmedex.ICEngine.Commands;

#region User Defined GUI Sets
namespace Melmedex.ICEngine.GUI
{
    [VisibilityAttribute(Melmedex.UI.Attributes.AttributeOptions.IsVisibleInContextMenu | Melmedex.UI.Attributes.AttributeOptions.IsVisibleInMainMenu)]
    [GuiOperationAttribute("Browse...", ImageName = "import")]
    [ContextMenuEntry(MenuLocationString = "Write Settings", Priority = 4.9f)]
    public class WriteXMLFile : Melmedex.UI.Interfaces.IGuiOperation, Melmedex.UI.Interfaces.IGuiOperationContainer
    {
        public static bool visible = false;
        public static bool enabled = false;
        // GuiOperation - logic for execution
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            ProjectSchematicView projView = context.View as ProjectSchematicView;
            if (projView == null)
            {
                return;
            }
            IComponentSelection selection = context.View.GetSingleUISelection<IComponentSelection>();
            if (selection == null || selection.IsSharingSlave())
            {
                return;
            }
            string path = "";
            path = ICUtility.SaveFile("Save Setting XML");
            // A null or empty path stops here, before any data lookup or command runs.
            if (String.IsNullOrEmpty(path))
            {
                return;
            }
            DataContainerReference dcr;
            DataReference dr;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out dcr, out dr, null);
            ICEWriteSetupSetting.InvokeAndWait(context.CommandContext, dcr, path);
        }
        // GuiItemCallBack 
        public void GuiItemCallBack(Melmedex.UI.GuiInformationContext context)
        {
            if (ICUtility.isBetaFlag())
            {
                context.Visible = Addin.IsICESetupContainerSelected(context.View, ((Melmedex.Core.IExecutionContext)context.QueryContext).Project);
            }
            else
            {
                context.Visible = false;
            }
            // Mirrors the visibility just computed into the shared static field, so it reflects
            // the last callback.
            visible = context.Visible;
        }
    }
}
#endregion
