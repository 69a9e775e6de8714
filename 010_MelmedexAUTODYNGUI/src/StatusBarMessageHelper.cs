/*
 * Shows a busy status-bar message, keyed by the operation's string form, while an instance is
 * alive, and only when the context's view is a project schematic view. Disposing clears that
 * status entry, and with any other view every call does nothing.
 */
namespace Melmedex.AUTODYN.GUI
{
    using System;
    using Melmedex.UI;
    using Melmedex.UI.Interfaces;
    using Melmedex.ProjectSchematic.View;
    internal class StatusBarMessageHelper : IDisposable
    {
        private bool disposed;
        private readonly IGuiOperation guiOperation;
        private readonly ProjectSchematicView psView;

        public StatusBarMessageHelper(GuiOperationContext context, IGuiOperation guiOperation, string statusBarMessage)
        {
            this.disposed = false;
            this.guiOperation = guiOperation;
            this.psView = context.View as ProjectSchematicView;
            if (this.psView != null)
            {
                this.psView.Workspace.SetStatus(this.guiOperation.ToString(), statusBarMessage, this.psView.Images["busy"]);
            }
        }

        ~StatusBarMessageHelper()
        {
            // Passes false, so when only the finalizer runs, the status entry is left uncleared.
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls clear the status once.
            if (!this.disposed)
            {
                if (disposing && this.psView != null)
                {
                    this.psView.Workspace.ClearStatus(this.guiOperation.ToString());
                }
            }
            this.disposed = true;
        }

        public void UpdateStatusMessage(string message)
        {
            if (this.psView != null)
            {
                // Uses the same operation key as the constructor, so Dispose clears under that key
                // too.
                this.psView.Workspace.SetStatus(this.guiOperation.ToString(), message, psView.Images["busy"]);
            }
        }
    }
}
