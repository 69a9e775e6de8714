using System;
using Melmedex.UI.Interfaces;
using Melmedex.ProjectSchematic.View;

namespace Melmedex.Meshing.GUI
{
    /// <summary>
    /// Helper class to generate busy status messages using workspace.SetStatus.
    /// NOTE: Should not be used with GUI or GUIComponents file manager!!!  
    ///       It always clears up the status bar in the Dispose call, which isn't to be the case
    ///       in GUI & GUIComponents.  But good in case for when you want to send folder operations
    ///       to background and status bar not needed after the file manager function has ended.
    /// </summary>
    /// <example>
    /// <code>
    /// using(StatusBarMessageHelper statusMsg = new StatusBarMessageHelper(
    ///                                            messet.Context, 
    ///                                            messet.InProcessCurrentOperation,
    ///                                            messet.InProcessCurrentStatus)
    ///      )
    /// { Do_Some_Long_Function (); }
    /// </code>
    /// </example>
    internal class StatusBarMessageHelper : IDisposable
    {
        private IGuiOperation _guiOperation;
        private ProjectSchematicView _psView;
        private bool _disposed;

        /// <summary>
        /// Constructor.Like PS version that uses an Operation_Context and return value from Component to set the message..
        /// </summary>
        /// <param name="context">generally the component = see ProjectSchematicView.Components[0]</param>
        /// <param name="statusBarMessage">eg: component.CurrentStatus</param>
        /// <param name="guiOperation">eg: component.CurrentOperation</param>
        public StatusBarMessageHelper(Melmedex.UI.GuiOperationContext context, 
            Melmedex.UI.Interfaces.IGuiOperation guiOperation, string statusBarMessage)
        {
            _disposed = false;
            _guiOperation = guiOperation;
            // context.View must be a ProjectSchematicView; otherwise the cast gives null and the
            // next line throws.
            _psView = context.View as ProjectSchematicView;
            // The message is keyed by the operation's ToString(), and ClearStatus uses the same
            // key, so that string must not change while the helper lives.
            _psView.Workspace.SetStatus(_guiOperation.ToString(), statusBarMessage, 
                _psView.Images["busy"]);
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~StatusBarMessageHelper() 
        { 
            // Passing false skips ClearStatus and only marks the instance disposed.
            Dispose(false); 
        }

        /// <summary>
        /// Clears the status message.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose will clean up any operation
        /// </summary>
        /// <param name="disposing">true when called from Dispose, false when called from the finalizer</param>
        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing, so the status is cleared at most once.
            if (!_disposed)
            {
                if (disposing)
                {
                    // Only on the Dispose path: a finalizer runs on the GC thread, where the view
                    // and workspace must not be touched, so a helper that is never disposed leaves
                    // its message in the status bar.
                    _psView.Workspace.ClearStatus(_guiOperation.ToString());
                }
                // Indicate that the instance has been disposed.
                _disposed = true;
            }
        }
    }
}
