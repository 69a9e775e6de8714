using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Debugger
{
    /// <summary>
    /// Collection of breakpoints used by the <see cref="DebuggerEngine"/>.
    /// </summary>
    public class BreakpointCollection
    {
        private Dictionary<SourceFile, SourceFileBreakpointSet> _breakPointsByFile;

        public BreakpointCollection()
        {
            // Files are keyed through SourceFileComparer, so two SourceFile instances naming the
            // same file share one breakpoint set.
            _breakPointsByFile = new Dictionary<SourceFile, SourceFileBreakpointSet>(new SourceFileComparer());
        }

        /// <summary>
        /// Removes breakpoint from breakpoint collection or adds breakpoint if one does not exist.
        /// </summary>
        /// <param name="breakpoint"></param>
        public void ToggleBreakPoint(IBreakpoint breakpoint)
        {
            SourceFileBreakpointSet breakpointSet;
            // The cast requires the breakpoint's file to be the concrete SourceFile type; any
            // other ISourceFile throws InvalidCastException.
            var file = (SourceFile) breakpoint.SourceFile;
            if (_breakPointsByFile.TryGetValue(file, out breakpointSet))
            {
                breakpointSet.Toggle(breakpoint);
            }
            else
            {
                // A set is created on first toggle for a file and is kept even when later toggles
                // leave it empty.
                breakpointSet = new SourceFileBreakpointSet(file);
                breakpointSet.Toggle(breakpoint);
                _breakPointsByFile.Add(file, breakpointSet);
            }
        }

        /// <summary>
        /// Finds breakpoint for selected file and row.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public IBreakpoint GetBreakpoint(SourceFile file, int row)
        {
            SourceFileBreakpointSet breakpointSet;
            if(_breakPointsByFile.TryGetValue(file, out breakpointSet))
            {
               return breakpointSet.Find(row);
            }
            // Unknown files yield null rather than throwing, which the trace handler treats as no
            // breakpoint.
            return null;
        }

        /// <summary>
        /// Gets list of breakpoints for supplied file.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public IList<IBreakpoint> GetBreakpoints(SourceFile file)
        {
            SourceFileBreakpointSet breakpointSet;
            _breakPointsByFile.TryGetValue(file, out breakpointSet);
            // Always returns a list, empty for a file with no breakpoints, so callers need no null
            // check.
            return breakpointSet != null ? breakpointSet.ToList() : new List<IBreakpoint>();
        }

        /// <summary>
        /// Clears every breakpoint in the collection.
        /// </summary>
        public void ClearAll()
        {
            _breakPointsByFile.Clear();
        }

        /// <summary>
        /// Gets list of all breakpoints.
        /// </summary>
        /// <returns></returns>
        public IList<IBreakpoint> All()
        {
            var result = new List<IBreakpoint>();
            foreach (var breakpointSet in _breakPointsByFile.Values)
            {
                result.AddRange(breakpointSet.ToList());
            }
            return result;
        }
    }
}
