/*
 * Runs IronPython scripts under the debugger engine and checks breakpoints, stepping, exception
 * stops and watch evaluation. ScriptExecutor evaluates an expression in a given scope and keeps
 * its return value or exception. DebugSession writes a script to a temporary .py file, builds an
 * engine, a scope and a DebuggerEngine, and runs the file on its own thread with tracing set. A
 * test calls Start, takes each paused frame from NextPause, drives the debugger with Continue or a
 * step command, and ends with Finish. A pause reaches NextPause through two events: Paused records
 * the top frame, and the next WatchesChanged queues it. Evaluate adds a watch and waits for its
 * asynchronous result.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using IronPython.Hosting;
using Melmedex.ACT.Debugger;
using Melmedex.ACT.Interfaces.Common;
using Microsoft.Scripting.Hosting;
using Xunit;

namespace Melmedex.Tests.P080
{
    /// <summary>
    /// Runs expressions the way the ACT core's script executor does, which the host hands to the debugger.
    /// </summary>
    public class ScriptExecutor : IPythonScriptExecutor
    {
        private class Result : IExpressionResult
        {
            public string Input { get; set; }
            public string Output { get; set; }
            public object ReturnValue { get; set; }
            public Exception Error { get; set; }
        }

        public ScriptExecutor(ScriptEngine engine)
        {
            Engine = engine;
        }

        public ScriptEngine Engine { get; }

        public void SaveHistory() { }

        public IExpressionResult Execute(string expression, ScriptScope scope)
        {
            var result = new Result { Input = expression };
            try
            {
                // Errors raised by the expression are caught and stored on the result, so a
                // failing evaluation still returns a result object.
                result.ReturnValue = Engine.Execute(expression, scope);
            }
            catch (Exception error)
            {
                result.Error = error;
            }
            return result;
        }
    }

    /// <summary>
    /// A script file opened in the debugger, run on its own thread as an extension callback runs,
    /// tracing set around it. Each pause is handed over once the debugger waits for evaluations.
    /// </summary>
    public sealed class DebugSession : IDisposable
    {
        public const string Script =
            "def double(x):\n" +      // 1
            "    y = x * 2\n" +       // 2
            "    return y\n" +        // 3
            "r = double(3)\n" +       // 4
            "s = r + 1\n";            // 5

        /// <summary>
        /// Filled by the WatchesChanged handler on the debugger's side and drained by NextPause on
        /// the test thread.
        /// </summary>
        private readonly BlockingCollection<StackFrame> _pauses = new BlockingCollection<StackFrame>();
        /// <summary>
        /// Top frame of the latest pause, held until the next WatchesChanged moves it into the
        /// queue.
        /// </summary>
        private StackFrame _pending;
        private Thread _thread;

        public DebugSession(string script = Script, bool openFile = true)
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "p080-" + Guid.NewGuid().ToString("N") + ".py");
            File.WriteAllText(Path, script);
            Engine = Python.CreateEngine();
            Scope = Engine.CreateScope();
            File_ = new SourceFile(Path);
            // With openFile false the debugger gets an empty list of source files, which the tests
            // use for a breakpoint in a file that was not opened.
            Debugger = new DebuggerEngine(new ScriptExecutor(Engine), openFile ? new List<SourceFile> { File_ } : new List<SourceFile>(), new ScriptExecutor(Engine));
            Debugger.Attach();
            // CallStack[0] is taken as the innermost frame; it is only stored here and queued by
            // the handler below.
            Debugger.Paused += (sender, e) => _pending = Debugger.CallStack[0];
            // Watches are re-evaluated once the pause can take evaluations.
            Debugger.Watches.WatchesChanged += (sender, e) =>
            {
                // Only the first WatchesChanged after a pause queues the frame; later changes,
                // such as those from Evaluate, find _pending null and add nothing.
                if (_pending != null)
                {
                    _pauses.Add(_pending);
                    _pending = null;
                }
            };
        }

        public string Path { get; }
        public ScriptEngine Engine { get; }
        public ScriptScope Scope { get; }
        public SourceFile File_ { get; }
        public DebuggerEngine Debugger { get; }
        public Exception Error { get; private set; }

        public void Start()
        {
            // SetTrace runs on the new thread before the script, and StopTrace after it, whether
            // or not the script raised.
            _thread = new Thread(() =>
            {
                Debugger.SetTrace();
                try
                {
                    Engine.CreateScriptSourceFromFile(Path).Execute(Scope);
                }
                catch (Exception error)
                {
                    // Kept for the test to check after Finish instead of being rethrown on this
                    // thread.
                    Error = error;
                }
                Debugger.StopTrace();
            });
            _thread.Start();
        }

        /// <summary>
        /// The next pause, or null when the script ends first.
        /// </summary>
        public StackFrame NextPause()
        {
            // Up to 200 tries of 100 ms each, about 20 seconds, before giving up with null.
            for (int wait = 0; wait < 200; wait++)
            {
                if (_pauses.TryTake(out StackFrame frame, 100))
                {
                    return frame;
                }
                // Once the script thread has ended, one last non-blocking take catches a pause
                // queued just before it ended; otherwise the script ran to its end.
                if (!_thread.IsAlive)
                {
                    return _pauses.TryTake(out frame) ? frame : null;
                }
            }
            return null;
        }

        public void Finish()
        {
            // A script still paused or running after ten seconds fails the test here.
            Assert.True(_thread.Join(10000), "the script did not finish");
        }

        public void Dispose()
        {
            Debugger.Detach();
            // The null check covers a session that was never started, and the join waits at most
            // ten seconds.
            _thread?.Join(10000);
            File.Delete(Path);
        }
    }

    public class DebuggerTests
    {
        private static object Evaluate(DebugSession session, string expression)
        {
            session.Debugger.Watches.Add(expression);
            // The watch just added is taken to be the last one in the collection.
            var watch = session.Debugger.Watches[session.Debugger.Watches.Count - 1];
            // ResultASync completes once the debugger has run the expression; waiting is bounded
            // to ten seconds.
            Assert.True(watch.ResultASync.Wait(10000), "the evaluation was not run");
            return watch.ResultASync.Result.ReturnValue;
        }

        [Fact]
        public void StopsAtABreakpointAndEvaluatesInTheStoppedFrame()
        {
            using (var session = new DebugSession())
            {
                bool stopped = false;
                session.Debugger.Stopped += (sender, e) => stopped = true;
                session.Debugger.BreakpointCollection.ToggleBreakPoint(new Breakpoint(3, session.File_));
                session.Start();

                StackFrame frame = session.NextPause();
                Assert.Equal(3, frame.Line);
                Assert.Equal("double", frame.CodeName);
                Assert.Equal(DebugState.Paused, session.Debugger.State);
                // The stack holds double's frame and the module frame that called it.
                Assert.Equal(2, session.Debugger.CallStack.Count);
                Assert.Equal(7, Evaluate(session, "y + 1"));

                session.Debugger.Continue();
                session.Finish();
                Assert.Null(session.Error);
                // s = double(3) + 1 = 7 shows the script ran on to its end after Continue.
                Assert.Equal(7, session.Scope.GetVariable("s"));
                Assert.True(stopped);
            }
        }

        [Fact]
        public void StepInEntersTheCallAndStepOverPassesIt()
        {
            using (var session = new DebugSession())
            {
                session.Debugger.BreakpointCollection.ToggleBreakPoint(new Breakpoint(4, session.File_));
                session.Start();
                Assert.Equal(4, session.NextPause().Line);

                session.Debugger.StepIn();
                StackFrame inside = session.NextPause();
                Assert.Equal(2, inside.Line);
                Assert.Equal("double", inside.CodeName);

                session.Debugger.StepOver();
                Assert.Equal(3, session.NextPause().Line);
                session.Debugger.Continue();
                session.Finish();
            }

            using (var session = new DebugSession())
            {
                session.Debugger.BreakpointCollection.ToggleBreakPoint(new Breakpoint(4, session.File_));
                session.Start();
                Assert.Equal(4, session.NextPause().Line);

                session.Debugger.StepOver();
                StackFrame next = session.NextPause();
                Assert.Equal(5, next.Line);
                Assert.Equal("<module>", next.CodeName);
                session.Debugger.Continue();
                session.Finish();
            }
        }

        [Fact]
        public void StepOutPausesInTheCallerOfTheSameFile()
        {
            using (var session = new DebugSession())
            {
                session.Debugger.BreakpointCollection.ToggleBreakPoint(new Breakpoint(2, session.File_));
                session.Start();
                Assert.Equal(2, session.NextPause().Line);

                session.Debugger.StepOut();
                StackFrame caller = session.NextPause();
                Assert.Equal(5, caller.Line);
                Assert.Equal("<module>", caller.CodeName);
                session.Debugger.Continue();
                session.Finish();
            }
        }

        [Fact]
        public void DisabledToggledOffOrUnopenedBreakpointsDoNotStop()
        {
            using (var session = new DebugSession())
            {
                var disabled = new Breakpoint(2, session.File_);
                session.Debugger.BreakpointCollection.ToggleBreakPoint(disabled);
                // Disabled after being added, so the breakpoint stays in the collection without
                // stopping.
                disabled.IsEnabled = false;
                session.Debugger.BreakpointCollection.ToggleBreakPoint(new Breakpoint(3, session.File_));
                // Toggling the same line a second time removes that breakpoint, leaving only the
                // disabled one, as Assert.Single checks.
                session.Debugger.BreakpointCollection.ToggleBreakPoint(new Breakpoint(3, session.File_));
                Assert.Single(session.Debugger.BreakpointCollection.All());

                session.Start();
                Assert.Null(session.NextPause());
                session.Finish();
            }

            // The file is not opened in the debugger, so its breakpoint does not stop the script,
            // which still sets r = 6.
            using (var session = new DebugSession(openFile: false))
            {
                session.Debugger.BreakpointCollection.ToggleBreakPoint(new Breakpoint(3, session.File_));
                session.Start();
                Assert.Null(session.NextPause());
                session.Finish();
                Assert.Equal(6, session.Scope.GetVariable("r"));
            }
        }

        [Fact]
        public void StopsWhereAnExceptionIsRaisedAndReportsIt()
        {
            using (var session = new DebugSession("a = 1\nb = a / 0\n"))
            {
                Exception thrown = null;
                session.Debugger.ExceptionThrown += (sender, e) => thrown = e.Exception.clsException;
                session.Start();

                Assert.Equal(2, session.NextPause().Line);
                Assert.IsType<DivideByZeroException>(thrown);
                // The engine reports the exception again as it leaves the frame.
                do
                {
                    // Each Continue releases one pause; the loop ends when NextPause sees the
                    // thread end with no further pause.
                    session.Debugger.Continue();
                }
                while (session.NextPause() != null);
                session.Finish();
                // The exception escapes Execute on the script thread and is stored as Error.
                Assert.IsType<DivideByZeroException>(session.Error);
            }
        }

        [Fact]
        public void AssigningAWatchUpdatesTheVariablesOfTheStoppedFrame()
        {
            using (var session = new DebugSession())
            {
                session.Debugger.BreakpointCollection.ToggleBreakPoint(new Breakpoint(3, session.File_));
                session.Start();
                session.NextPause();

                // Evaluating y first makes it watch 0, which AssignWatchValue then sets to 10.
                Evaluate(session, "y");
                session.Debugger.Watches.AssignWatchValue(session.Debugger.Watches[0], "10");
                // z comes out as 11 only if the assigned y = 10 is seen by the next evaluation in
                // the same frame.
                Evaluate(session, "z = y + 1");

                FrameScope scope = session.Debugger.CurrentFrame.Scope;
                Assert.Equal(10, scope.Locals["y"]);
                Assert.Equal(11, scope.Locals["z"]);
                session.Debugger.Continue();
                session.Finish();
            }
        }

        [Fact]
        public void AssigningAStringOrNoneLocalUpdatesTheStoppedFrame()
        {
            using (var session = new DebugSession("def greet():\n    s = 'a'\n    n = None\n    return s\nr = greet()\n"))
            {
                session.Debugger.BreakpointCollection.ToggleBreakPoint(new Breakpoint(4, session.File_));
                session.Start();
                session.NextPause();

                // A string local and a None local are replaced, covering values other than
                // integers.
                Evaluate(session, "s = 'b'");
                Evaluate(session, "n = 5");

                FrameScope scope = session.Debugger.CurrentFrame.Scope;
                Assert.Equal("b", scope.Locals["s"]);
                Assert.Equal(5, scope.Locals["n"]);
                session.Debugger.Continue();
                session.Finish();
            }
        }
    }
}
