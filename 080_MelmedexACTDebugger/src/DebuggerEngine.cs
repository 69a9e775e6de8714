using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IronPython.Runtime;
using IronPython.Runtime.Exceptions;
using IronPython.Runtime.Types;
using System.Text;
using Melmedex.ACT.Interfaces.Common;
using PythonExceptions = IronPython.Runtime.Exceptions.PythonExceptions;

namespace Melmedex.ACT.Debugger
{
    public class ExceptionThrownEventArgs : EventArgs
    {
        public ExceptionThrownEventArgs(PythonExceptions.BaseException exception)
        {
            Exception = exception;
        }

        public PythonExceptions.BaseException Exception
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Module that handles Evaluating code line by line.
    /// </summary>
    public class DebuggerEngine : IDisposable
    {
        #region Private members
        private static readonly object _locker = new object();
        private readonly IPythonScriptExecutor _scriptExecutor;
        private readonly IPythonScriptExecutor _watchExecutor;
        private IList<SourceFile> _sourceFiles;
        private readonly BreakpointCollection _breakpointCollection;
        private StackFrame _currentFrame;
        private StackFrame _targetedFrame;
        private readonly Watches _watches;
        private TracebackDelegate _tracebackDelegate;
        private readonly TraceManager _traceManager;
        private StepMode _stepMode;
        private DebugState _state;
        private Stack<StackFrame> _callStack;
        private List<string> _steppedOverCodes;
        private BlockingEvaluationQueue _blockingEvaluationQueue;
        private readonly PythonStreamWriter _pythonStreamWriter;
        private readonly Stream _defaultOutputStream;
        #endregion

        #region Debugger Events
        /// <summary>
        /// Occurs when execution has been paused.
        /// </summary>
        public event EventHandler<StackFrameChangedEventArgs> Paused;

        /// <summary>
        /// Occurs when debugger has paused execution because exception has been thrown.
        /// </summary>
        public event EventHandler<ExceptionThrownEventArgs> ExceptionThrown;
        /// <summary>
        /// Occurs when output from Python Engine is received.
        /// </summary>
        public event EventHandler<StreamReceivedEventArgs> OutputStreamReceived;

        /// <summary>
        /// Occurs whenever debugging session has finished.
        /// </summary>
        public event EventHandler Stopped;

        #endregion

        /// <summary>
        /// Initializes new instance of DebuggerEngine.
        /// </summary>
        /// <param name="scriptExecutor">Executor that is being debugged.</param>
        /// <param name="sourceFiles">List of available sourcefiles.</param>
        /// <param name="watchExecutor">Executor used for variable watches.</param>
        public DebuggerEngine(IPythonScriptExecutor scriptExecutor, IList<SourceFile> sourceFiles, IPythonScriptExecutor watchExecutor)
        {
            _scriptExecutor = scriptExecutor;
            _watchExecutor = watchExecutor;
            _sourceFiles = sourceFiles;
            _breakpointCollection = new BreakpointCollection();
            _tracebackDelegate = null;
            _callStack = new Stack<StackFrame>();
            _traceManager = new TraceManager(scriptExecutor.Engine, OnTracebackReceived);
            _currentFrame = null;
            _state = DebugState.Running;
            _steppedOverCodes = new List<string>();
            _blockingEvaluationQueue = null;
            _pythonStreamWriter = new PythonStreamWriter();
            _pythonStreamWriter.StreamReceived += OnOutputStreamReceived;
            _defaultOutputStream = _scriptExecutor.Engine.Runtime.IO.OutputStream;
            _watches = new Watches(this, _watchExecutor);
        }

        #region Public API

        /// <summary>
        /// List of available sourcefiles.
        /// </summary>
        public IList<SourceFile> SourceFiles
        {
            get { return _sourceFiles; }
            set { _sourceFiles = value; }
        }

        /// <summary>
        /// Gets breakpoints collection.
        /// </summary>
        public BreakpointCollection BreakpointCollection
        {
            get { return _breakpointCollection; }
        }

        /// <summary>
        /// The CurrentFrame is what is inspected within the watches tree view.
        /// </summary>
        public StackFrame CurrentFrame
        {
            get
            {
                return _currentFrame;
            }
        }

        public void SelectFrame(StackFrame stackFrame)
        {
            if (stackFrame.SourceFile == null)
            {
                return;
            }
            _currentFrame = stackFrame;
            _watches.ReEvaluate();
        }

        /// <summary>
        /// Gets current callstack.
        /// </summary>
        public IList<StackFrame> CallStack
        {
            get
            {
                return _callStack.ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Returns <see cref="Watches"/> instance.
        /// </summary>
        public Watches Watches
        {
            get
            {
                return _watches;
            }
        }

        /// <summary>
        /// Attaches debugger to execution engine.
        /// </summary>
        public void Attach()
        {
            _state = DebugState.Running;
            Reset();
            _scriptExecutor.Engine.Runtime.IO.SetOutput(_defaultOutputStream, _pythonStreamWriter);
        }

        /// <summary>
        /// Starts tracing the program's execution unless the debugger is stopped.
        /// </summary>
        public void SetTrace()
        {
            if (_state != DebugState.Stopped)
            {
                _traceManager.SetTrace();
            }
        }

        /// <summary>
        /// Stops tracing the program's execution.
        /// </summary>
        public void StopTrace()
        {
            _traceManager.UnsetTrace();
        }

        /// <summary>
        /// Runs trace until next breakpoint is hit.
        /// </summary>
        public void Continue()
        {
            lock (_locker)
            {
                _tracebackDelegate = OnTracebackReceived;
                _stepMode = StepMode.Continue;
                ExecuteStep();
            }
        }

        /// <summary>
        /// Runs traceback until next line.
        /// </summary>
        public void StepIn()
        {
            lock (_locker)
            {
                _tracebackDelegate = OnTracebackReceived;
                _stepMode = StepMode.StepInto;
                ExecuteStep();
            }
        }
        /// <summary>
        /// Runs traceback over until new scope is called or next line is reached.
        /// </summary>
        public void StepOver()
        {
            lock (_locker)
            {
                _tracebackDelegate = OnTracebackReceived;
                _stepMode = StepMode.StepOver;
                ExecuteStep();
            }
        }

        /// <summary>
        /// Steps out of current scope.
        /// </summary>
        public void StepOut()
        {
            lock (_locker)
            {
                // The caller's frame is the second entry because Stack enumerates from the top,
                // e.g. with frames [f, main], stepping out targets main; with one frame there is
                // nothing to return to.
                _targetedFrame = CallStack.Count > 1 ? CallStack[1] : null;
                _stepMode = StepMode.StepOut;
                ExecuteStep();
            }
        }

        /// <summary>
        /// Executes expression in current scope.
        /// </summary>
        /// <param name="evaluation">Evaluation to execute in current scope.</param>
        public void EvaluateExpression(Evaluation evaluation)
        {
            // Valid only while paused: the queue is created in Break and _currentFrame must be
            // set, otherwise this throws NullReferenceException.
            _blockingEvaluationQueue.Add(evaluation, _currentFrame.Scope);
        }

        /// <summary>
        /// Gets current debugger state.
        /// </summary>
        public DebugState State
        {
            get { return _state; }
        }

        #endregion

        /// <summary>
        /// Resuming works by cancelling the queue that Break is blocked on, which lets the trace
        /// callback return and the script continue.
        /// </summary>
        private void ExecuteStep()
        {
            _state = DebugState.Running;
            lock (_locker)
            {
                if (_blockingEvaluationQueue != null)
                {
                    _blockingEvaluationQueue.StopEvaluationQueue();
                }
            }
        }

        /// <summary>
        /// Resets debugger.
        /// </summary>
        private void Reset()
        {
            _callStack = new Stack<StackFrame>();
            _stepMode = StepMode.Continue;
            _state = DebugState.Running;
            _tracebackDelegate = OnTracebackReceived;
            _steppedOverCodes = new List<string>();
        }
        /// <summary>
        /// Terminates execution of the Python engine.
        /// </summary>
        public void Detach()
        {
            _tracebackDelegate = null;
            _currentFrame = null;
            _steppedOverCodes = new List<string>();
            _state = DebugState.Stopped;
            // Restores the original output stream; the writer is kept so a later Attach can reuse it.
            _scriptExecutor.Engine.Runtime.IO.SetOutput(_defaultOutputStream, Encoding.Default);
            if (_blockingEvaluationQueue != null)
            {
                _blockingEvaluationQueue.StopEvaluationQueue();
            }
            OnStopped();
            _callStack = new Stack<StackFrame>();
        }

        protected virtual void OnPaused(StackFrameChangedEventArgs debugEventArgs)
        {
            if (Paused != null)
            {
                Paused(this, debugEventArgs);
            }
        }
        protected virtual void OnStopped()
        {
            if (Stopped != null)
            {
                Stopped(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Traceback event triggered by the Python engine.
        /// </summary>
        /// <param name="frame">current stack frame</param>
        /// <param name="result">The traceback result, can be line, call, return or exception</param>
        /// <param name="payload">Extra payload</param>
        /// <returns>The traceback delegate assigned to the Python trace back.</returns>
        private TracebackDelegate OnTracebackReceived(TraceBackFrame frame, string result, object payload)
        {
            // Depending on what the debugger receives, execute appropriate action
            switch (result)
            {
                case "call":
                    TracebackCall(frame);
                    break;
                case "line":
                    TracebackLine(frame);
                    break;
                case "return":
                    TracebackReturn();
                    break;
                case "exception":
                    TracebackException(payload);
                    break;
                default:
                    // Any trace event other than the four handled kinds aborts the trace callback.
                    throw new NotImplementedException();
            }
            // Returning null stops further tracing of this frame, which is how Detach ends
            // tracing.
            return _tracebackDelegate;
        }

        private void TracebackCall(TraceBackFrame frame)
        {
            _currentFrame = new StackFrame(frame, _scriptExecutor);

            // Target the new scope
            if (_stepMode == StepMode.StepOver && _targetedFrame == null)
            {
                var prevFrame = _callStack.Peek();
                _targetedFrame = prevFrame;
            }

            _callStack.Push(_currentFrame);
        }

        private void TracebackReturn()
        {
            if (_callStack.Any())
            {
                _callStack.Pop();
            }
            // An empty stack means the outermost script frame returned, so the session ends and
            // the step state is reset for the next run.
            if (!_callStack.Any())
            {
                Reset();
                OnStopped();
            }
        }

        private void TracebackLine(TraceBackFrame frame)
        {
            // Assumes a call event pushed a frame first; Peek on an empty stack throws
            // InvalidOperationException.
            _currentFrame = _callStack.Peek();
            var file = _currentFrame.SourceFile;
            // Lines in files not open in the debugger are never paused on, whatever the step mode.
            if (file == null || !IsSourceFileLoaded(file))
            {
                return;
            }
            _currentFrame.Update(frame);
            switch (_stepMode)
            {
                case StepMode.StepInto:
                    Break();
                    break;
                // Stop once execution is back in the code of the targeted stackframe
                case StepMode.StepOver:
                    // Frames match by file and code name, not identity, so a recursive call of the
                    // same function also counts as the target.
                    bool breakWhenNewScope = _targetedFrame == null ||
                                             (_targetedFrame.SourceFile.Equals(_currentFrame.SourceFile) &&
                                              _targetedFrame.CodeName == _currentFrame.CodeName);
                    if (breakWhenNewScope)
                    {
                        Break();
                        _targetedFrame = null;
                    }
                    break;
                case StepMode.Continue:
                    var breakpoint = _breakpointCollection.GetBreakpoint(_currentFrame.SourceFile, _currentFrame.Line);
                    if (breakpoint != null && breakpoint.IsEnabled)
                    {
                        Break();
                    }
                    break;
                case StepMode.StepOut:
                    if (_targetedFrame == null)
                    {
                        break;
                    }
                    // Once execution is back in the caller's own frame
                    if (ReferenceEquals(_targetedFrame, _currentFrame))
                    {
                        Break();
                        _targetedFrame = null;
                    }
                    break;
                default:
                    break;
            }
        }

        private void TracebackException(object payload)
        {
            var tuple = (PythonTuple) payload;
            // The exception type's name is read but the result is discarded.
            PythonType.Get__name__((PythonType) tuple.ElementAt(0));
            var exception = (PythonExceptions.BaseException) tuple.ElementAt(1);
            if (ExceptionThrown != null)
            {
                ExceptionThrown(this, new ExceptionThrownEventArgs(exception));
            }
            Break();
        }

        /// <summary>
        /// Handles breaking execution.
        /// </summary>
        private void Break()
        {
            // Break runs on the script thread and blocks it; state and events are raised before
            // blocking so listeners see the pause.
            _state = DebugState.Paused;
            var stackFrame = _callStack.Peek();
            var eventArgs = new StackFrameChangedEventArgs(stackFrame);
            // A fresh queue is needed each pause because the previous one was cancelled on resume.
            _blockingEvaluationQueue = new BlockingEvaluationQueue();
            OnPaused(eventArgs);

            // Watches are re-evaluated before the loop starts; their evaluations are queued and
            // run by the loop below on this thread.
            _watches.ReEvaluate();
            _blockingEvaluationQueue.WaitAndConsumeEvaluationQueue();
        }

        private bool IsSourceFileLoaded(SourceFile sourceFile)
        {
            try
            {
                // A FileNotFoundException thrown while comparing files is treated as not loaded.
                return _sourceFiles.Any(source => source.Equals(sourceFile));
            }
            catch (FileNotFoundException)
            {
                return false;
            }
        }


        private void OnOutputStreamReceived(object sender, StreamReceivedEventArgs e)
        {
            if(OutputStreamReceived != null)
            {
                OutputStreamReceived(this, e);
            }
        }

        public void Dispose()
        {
            Detach();
            _pythonStreamWriter.Dispose();
        }
    }
}
