/*
 * Keeps the breakpoints of one SourceFile in a SortedSet ordered by BreakpointComparer. Callers
 * toggle either a breakpoint object, matched through the comparer, or a line number, matched by
 * Line. Adding or removing a breakpoint that belongs to another file throws
 * InvalidOperationException. ToList returns the breakpoints in comparer order.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Debugger
{
    internal class SourceFileBreakpointSet
    {
        private readonly SortedSet<IBreakpoint> _breakpoints;
        private readonly SourceFile _sourceFile;
        private readonly BreakpointComparer _breakpointComparer;

        public SourceFileBreakpointSet(SourceFile sourceFile)
        {
            _breakpointComparer = new BreakpointComparer();
            _breakpoints = new SortedSet<IBreakpoint>(_breakpointComparer);
            _sourceFile = sourceFile;
        }

        /// <summary>
        /// Toggles the given breakpoint.
        /// </summary>
        /// <param name="breakpoint"></param>
        public void Toggle(IBreakpoint breakpoint)
        {
            // Contains relies on BreakpointComparer, so a different object that compares equal
            // counts as present and is removed.
            if (_breakpoints.Contains(breakpoint))
            {
                Remove(breakpoint);
            }
            else
            {
                Add(breakpoint);
            }
        }

        public void Toggle(int row)
        {
            var breakpoint = Find(row);
            if (breakpoint == null)
            {
                Add(row);
            }
            else
            {
                Remove(breakpoint);
            }
        }

        private void Add(IBreakpoint breakpoint)
        {
            if (!breakpoint.SourceFile.Equals(_sourceFile))
            {
                throw new System.InvalidOperationException("The given breakpoint cannot be added as it does not have the same SourceFile.");
            }

            _breakpoints.Add(breakpoint);
        }
        private void Add(int row)
        {
            Add(new Breakpoint(row, _sourceFile));
        }

        private void Remove(IBreakpoint breakpoint)
        {
            if (!breakpoint.SourceFile.Equals(_sourceFile))
            {
                throw new System.InvalidOperationException("The given breakpoint cannot be removed as it does not have the same SourceFile.");
            }
            _breakpoints.Remove(breakpoint);
        }

        private void Remove(int row)
        {
            // Removes every breakpoint whose Line equals row, not just the first.
            _breakpoints.RemoveWhere(breakpoint => breakpoint.Line == row);
        }

        public IList<IBreakpoint> ToList()
        {
            // Returns a new list, so changing it does not change this set.
            return _breakpoints.ToList();
        }

        public void Clear()
        {
            _breakpoints.Clear();
        }

        public IBreakpoint Find(int row)
        {
            // Returns null when no breakpoint is on that row.
            return _breakpoints.FirstOrDefault(breakpoint => breakpoint.Line == row);
        }
    }
}
