/*
 * Offers a project-schematic context-menu entry that clears the design points cache of every
 * Design Exploration system once the user confirms. The framework calls GuiItemCallBack to decide
 * whether the entry is shown and enabled, and calls Invoke when the user picks it. The two methods
 * share no state, so Invoke does not check the display conditions again.
 */
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.DesignXplorer.Commands;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.ParameterManager;
using Melmedex.UI;
using Melmedex.UI.Dialogs;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using IGuiOperation = Melmedex.UI.Interfaces.IGuiOperation;
using Melmedex.ProjectSchematic.View;

namespace Melmedex.DesignXplorer.GUI
{
    /// <summary>
    /// Operation to clear the design point cache
    /// </summary>
    [UI.Attributes.VisibilityAttribute(UI.Attributes.AttributeOptions.InProject | UI.Attributes.AttributeOptions.InRemote | UI.Attributes.AttributeOptions.Licensed)]
    [UI.Attributes.GuiOperation("Clear Design Points Cache for all Design Exploration systems", IsNestableOperation = true)]
    [UI.Attributes.ApplicableViewAttribute("ProjectSchematic")]
    [UI.Attributes.ContextMenuEntry(Priority = 53.5f)]
    public class ClearDesignPointsCacheOperation : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(UI.GuiOperationContext context)
        {
            // The dialog is owned by the main frame window. Cancel, or closing the dialog, leaves
            // the cache untouched.
            DialogResult dr = new MessageDialog(MessageType.Question, null, Message.Format("This operation will delete the Design Points Cache for all Design Exploration systems."),
                                                MessageDialogButtons.OK | MessageDialogButtons.Cancel).ShowDialog(context.Workspace.FrameWindow.Window);
            if (dr == DialogResult.OK)
            {
                // InvokeAndWait blocks until the clear command finishes and passes a fixed reason
                // text with it.
                ClearDesignPointsCacheCommand.InvokeAndWait(context.CommandContext, Message.Format("Operation invoked by the user"));
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // The entry appears only on the schematic with nothing selected and a non-imported
            // context. In every other case Visible and Enabled keep the values the context arrived
            // with.
            if (context.View is ProjectSchematicView && context.View.GetSelection<object>().Count == 0 && Melmedex.DesignXplorer.Commands.Addin.HasNonImportedContext)
            {
                context.Visible = true;
                // With a DesignSetCacheCount of 0 the entry is shown but greyed out, because there
                // is nothing to clear.
                if (Melmedex.DesignXplorer.Commands.Addin.SessionManager.DesignSetCacheCount > 0)
                {
                    context.Enabled = true;
                }
            }
        }
    }
}
