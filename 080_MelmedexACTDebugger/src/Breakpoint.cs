using System;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Debugger
{
    /// <summary>
    /// Implementation of <see cref="IBreakpoint"/>. Breakpoint contains line where Debugger should
    /// set breakpoint and Source file that contains the line.
    /// </summary>
    public class Breakpoint : IBreakpoint
    {
        private readonly int _line;
        private readonly SourceFile _file;
        private bool _isEnabled;

        /// <summary>
        /// Initializes new instance of <see cref="Breakpoint"/>.
        /// </summary>
        /// <param name="line"></param>
        /// <param name="file"></param>
        public Breakpoint(int line, SourceFile file)
        {
            // New breakpoints start enabled; the line number is stored as given with no range
            // check.
            _line = line;
            _file = file;
            _isEnabled = true;
        }
        /// <summary>
        /// Gets breakpoint line number.
        /// </summary>
        public int Line
        {
            get { return _line; }
        }

        /// <summary>
        /// Gets file that breakpoint is referencing.
        /// </summary>
        public ISourceFile SourceFile
        {
            get { return _file; }
        }

        /// <summary>
        /// Gets or sets if breakpoint is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                // The event is raised only on an actual change, so setting the same value twice
                // notifies once.
                var valueChanged = _isEnabled != value;
                _isEnabled = value;
                if (valueChanged && EnabledChanged != null)
                {
                    EnabledChanged(this, EventArgs.Empty);
                }
            }
        }
        public event EventHandler EnabledChanged;
    }
}
