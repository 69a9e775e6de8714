/*
 * Shows a busy status-bar message, keyed by the operation's string form, from construction until
 * disposal, which clears that entry; meant to wrap an operation in a using block.
 */
using System;

using Melmedex.ProjectSchematic.View;
using Melmedex.UI.Interfaces;
using Melmedex.UI;
using Melmedex.UI.Views;

namespace Melmedex.FEModeler.GUI
{
    internal class StatusBarMessageHelper : IDisposable
    {
        IGuiOperation _guiOperation;
        ProjectSchematicView _psView;
        bool _disposed;

        public StatusBarMessageHelper(GuiOperationContext context, IGuiOperation guiOperation,
            string statusBarMessage)
        {
            _disposed = false;
            _guiOperation = guiOperation;
            // If the view is not a ProjectSchematicView, this yields null and the next line
            // throws.
            _psView = context.View as ProjectSchematicView;
            // The same ToString key must reach ClearStatus to remove this entry.
            _psView.Workspace.SetStatus(_guiOperation.ToString(), statusBarMessage, _psView.Images["busy"]);
        }

        ~StatusBarMessageHelper()
        {
            // Passing false skips clearing the status, so a finalized helper leaves its message
            // shown.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls clear the status only once.
            if (!_disposed)
            {
                if (disposing)
                {
                    _psView.Workspace.ClearStatus(_guiOperation.ToString());
                }
            }
            _disposed = true;
        }
    }
}
