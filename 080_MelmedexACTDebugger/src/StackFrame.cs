using IronPython.Runtime;
using IronPython.Runtime.Exceptions;
using static IronPython.Runtime.Exceptions.PythonExceptions;
using System.IO;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Debugger
{
    /// <summary>
    /// Holds information about a stack frame.
    /// </summary>
    public class StackFrame
    {
        private readonly SourceFile _sourceFile;
        private BaseException _exception;
        private readonly FrameScope _scope;
        private int _line;
        private readonly string _codeName;
        private readonly TraceStatus _status;

        /// <summary>
        /// Snapshot of a traced Python frame: its code name is fixed at construction, while line,
        /// locals and globals follow Update.
        /// </summary>
        internal StackFrame(TraceBackFrame frame, IPythonScriptExecutor executor)
        {
            _codeName = frame.f_code.co_name;

            var filePath = frame.f_code.co_filename;
            // Frames from code with no file on disk, such as evaluated strings, leave SourceFile
            // null; callers must check it.
            if (File.Exists(filePath))
            {
                _sourceFile = new SourceFile(filePath);
            }

            SetLine(frame);
            _scope = new FrameScope(executor);
            // Globals are assigned before SetLocals so the scope has both dictionaries before
            // locals are read.
            _scope.Globals = frame.f_globals;
            SetLocals(frame);
        }

        /// <summary>
        /// Update the current stack frame.
        /// </summary>
        /// <param name="frame">Current frame.</param>
        internal void Update(TraceBackFrame frame)
        {
            // Updates the existing object in place, so anyone holding this frame sees the new line
            // and variables.
            SetLine(frame);
            SetLocals(frame);
            _scope.Globals = frame.f_globals;
        }

        /// <summary>
        /// Indicates the source file being debugged.
        /// </summary>
        public SourceFile SourceFile => _sourceFile;

        /// <summary>
        /// Indicates the line being debugged.
        /// </summary>
        public int Line => _line;

        /// <summary>
        /// Indicates the stack frame code name.
        /// </summary>
        public string CodeName => _codeName;

        /// <summary>
        /// Indicates the frame variables.
        /// </summary>
        public FrameScope Scope => _scope;

        /// <summary>
        /// Indicates any exception available.
        /// </summary>
        public BaseException Exception => _exception;

        private void SetLine(TraceBackFrame frame)
        {
            // f_lineno is narrowed to int by cast.
            _line = (int)frame.f_lineno;
        }

        private void SetLocals(TraceBackFrame frame)
        {
            // Locals that are not a PythonDictionary are ignored, so the previous locals stay in
            // place.
            if (frame.f_locals != null && frame.f_locals is PythonDictionary)
            {
                _scope.Locals = (PythonDictionary)frame.f_locals;
            }
        }
    }
}
