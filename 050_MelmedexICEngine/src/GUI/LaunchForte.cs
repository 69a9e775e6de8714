/*
 * Registers the "Solver Setup..." command (Ctrl+N, default context-menu entry, shown everywhere
 * except the toolbar) and chooses which setup dialog it opens. Invoke walks from the ICE setup
 * container to its system and that system's Mesh component, and goes on only when the component
 * state is NA and ICUtility.GetMeshState() is true. Solver type 2 opens ICEDialogForte; any other
 * type opens BCSettingDialog. GuiItemCallBack sets visibility and mirrors it in the static flag.
 */
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Attributes;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ICEngine.GUI
{
    [GuiOperation("Solver Setup...", ShortcutKeys = Melmedex.UI.Toolkit.Keys.Control | Melmedex.UI.Toolkit.Keys.N, AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 4.8F, IsDefault = true)]
    [Visibility(Melmedex.UI.Attributes.AttributeOptions.All & ~Melmedex.UI.Attributes.AttributeOptions.Toolbar)]
    public class LaunchForte : Melmedex.UI.Interfaces.IGuiOperation, Melmedex.UI.Interfaces.IGuiOperationContainer
    {
        /// <summary>
        /// Last visibility computed by GuiItemCallBack, exposed through a static field.
        /// </summary>
        public static bool visible=false;
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference dcref;
            DataReference dref;
            ICUtility.GetICESetupDataRefAndDataContainerRef(out dcref, out dref);
            Melmedex.Core.DataModel.DataReference sysref = null;
            Melmedex.Core.DataModel.DataReference meshRef = null;
            sysref = Addin.GetSystemReferenceFromContainerReference(context.CommandContext, dcref);
            // Without a system reference there is no Mesh to query, so the command does nothing.
            if (sysref != null)
            {
                meshRef = Melmedex.ProjectSchematic.Queries.GetComponentQuery.InvokeAndWait(context.CommandContext, sysref, "Mesh");
            }
            else
            {                
                return;
            }
            Melmedex.ProjectSchematic.State s = Melmedex.ProjectSchematic.Queries.GetComponentStateQuery.InvokeAndWait(context.CommandContext, meshRef).State;
            // Any mesh component state other than NA ends the command without a message.
            if (s != Melmedex.ProjectSchematic.State.NA)
                return;
            if (ICUtility.GetMeshState())
            {

                if (ICUtility.getsolverType() == 2) // Forte Selected
                {
                    ICEDialogForte injDialog = new ICEDialogForte(context);
                    injDialog.ShowDialog();
                }
                else
                {
                    BCSettingDialog bcDiolog = new BCSettingDialog(context);
                    bcDiolog.ShowDialog();
                }
            }

        }

        public void GuiItemCallBack(Melmedex.UI.GuiInformationContext context)
        {
            context.Visible = Addin.IsICESetupContainerSelected(context.View, context.QueryContext.Project);
            visible = context.Visible;
        }
    }
}
