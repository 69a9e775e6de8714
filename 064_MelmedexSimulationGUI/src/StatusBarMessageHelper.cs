/*
 * Shows a busy status-bar message for one GUI operation while the helper is alive, typically
 * inside a using scope. The constructor sets the message on the project schematic workspace under
 * the operation's string form, and Dispose clears the entry under that same key. Outside a project
 * schematic view nothing is shown or cleared. The finalizer path clears nothing, since workspace
 * calls are made only on explicit disposal.
 */
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using System;

namespace Melmedex.Simulation.GUI
{
    internal class StatusBarMessageHelper : IDisposable
    {
        private readonly IGuiOperation _guiOperation;
        private readonly ProjectSchematicView _psView;
        private bool _disposed;
        public StatusBarMessageHelper(GuiOperationContext context, IGuiOperation guiOperation, string statusBarMessage)
        {
            _disposed = false;
            _guiOperation = guiOperation;
            _psView = context.View as ProjectSchematicView;
            if (_psView != null)
            {
                _psView.Workspace.SetStatus(
                    _guiOperation.ToString(),
                    statusBarMessage, _psView.Images["busy"]);
            }
        }

        ~StatusBarMessageHelper()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing && _psView != null)
                {
                    _psView.Workspace.ClearStatus(_guiOperation.ToString());
                }
            }

            // Later Dispose calls find the flag set and do nothing.
            _disposed = true;
        }
    }
}
