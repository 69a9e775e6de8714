/*
 * Opens the extension manager dialog and, once it closes, applies the user's choices: first every
 * extension marked for unloading, then every extension marked for loading. Before an extension is
 * unloaded, any open contexts that still use it are listed and the user must confirm. Answering No
 * keeps that extension loaded, and the loop moves on to the rest.
 */
using System.Linq;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.WorkBench.Commands;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Workspaces;

namespace Melmedex.ACT.WorkBench.UI
{
    [GuiOperation("Manage Extensions...", ImageName = "48extensions")]
    [Visibility(AttributeOptions.Graphical)]
    [MenuEntry("Extensions", Priority = 2.1)]
    public class ACTExtensionsManagerOperation : IGuiOperation, IGuiOperationContainer
    {
        void IGuiOperation.Invoke(GuiOperationContext context)
        {
            Addin addin = (Addin)context.CommandContext.AddinManager.GetAddin(typeof(Addin).FullName);
            NativeManager manager = addin.Manager;

            var dialog = new ExtensionManagerDialog(manager);
            dialog.ShowDialog(context.Workspace.FrameWindow.Window);

            foreach (Interop.IExtensionDefinition definition in dialog.ExtensionToUnload)
            {
                // The query is lazy, so Any and the name list below each run it again over
                // Addin.Contexts. If two contexts named A and B use the extension, the message
                // lists them as "A, B".
                var contexts = from ctx in Addin.Contexts.Values where ctx.IsExtensionUsed(definition.Identifier) select ctx;
                if (contexts.Any())
                {
                    string caption = Message.Format("Unload extension");
                    string contextNames = contexts.Select(ctx => ctx.Name).Join(", ");
                    string message = Message.Format("The extension {0} is currently used by: {1}. Do you really want to unload this extension?", definition.Name, contextNames);

                    DialogResult result = MessageBox.Show(null, message, caption, MessageBoxType.Question, MessageBoxButtons.YesNo);
                    if (result == DialogResult.No)
                    {
                        continue;
                    }
                }

                // Reached either when no context uses the extension or when the user answered Yes.
                CommandHelper.UnloadExtension(definition.Identifier);
            }

            foreach (Interop.IExtensionDefinition definition in dialog.ExtensionToLoad)
            {
                CommandHelper.LoadExtension(definition.Identifier);
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
        }
    }
}
