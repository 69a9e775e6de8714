/*
 * Looks up the breakpoint behind a visited tree-grid row in _breakpointByRow and passes its source
 * file to SourceFileSelected subscribers.
 */
using System;
using Melmedex.ACT.Core.UI.HTMLRenderer;
using Melmedex.ACT.Debugger;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Core.UI.UIPanels.Debugger
{
    partial class BreakpointPanel
    {
        /// <summary>
        /// Raised when a breakpoint is double-clicked, with the file it stands in.
        /// </summary>
        internal event EventHandler<SourceFileSelectedEventArgs> SourceFileSelected;

        private void OnVisitBreakpoint(object sender, TreeGridRowEventArgs e)
        {
            IBreakpoint breakpoint;
            // The handler is copied first, so a subscriber removed between the null check and the
            // call cannot cause a null invocation.
            EventHandler<SourceFileSelectedEventArgs> handler = SourceFileSelected;
            // Nothing is raised when there are no subscribers or the row has no breakpoint. A
            // source file that is not a SourceFile arrives as null.
            if (handler != null && _breakpointByRow.TryGetValue(e.Row, out breakpoint))
                handler(this, new SourceFileSelectedEventArgs { SourceFile = breakpoint.SourceFile as SourceFile });
        }
    }
}
