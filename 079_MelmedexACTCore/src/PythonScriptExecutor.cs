/*
 * Runs Python expressions on a ScriptEngine, recording each one in a command history and returning
 * its return value, captured console output or exception in an ExpressionResult. The constructor
 * loads the history from a file when the path exists and otherwise starts a new one. SaveHistory
 * writes it back to the same path. Execute redirects the runtime-wide output stream for the
 * duration of one call, so calls are serialized on the runtime object.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using Melmedex.ACT.Console.History;
using Melmedex.ACT.Interfaces.Common;
using Microsoft.Scripting.Hosting;

namespace Melmedex.ACT.Core
{
    [SuppressMessage("ReSharper", "InconsistentlySynchronizedField")]
    public class PythonScriptExecutor : IPythonScriptExecutor
    {
        private readonly ScriptEngine _engine;
        private readonly string _historyPath;
        private readonly Commands _historyCommands;

        public PythonScriptExecutor(ScriptEngine engine, string historyPath = "")
        {
            _engine = engine;
            _historyPath = historyPath;

            // attempt to load history
            if (!string.IsNullOrWhiteSpace(historyPath) && File.Exists(_historyPath))
            {
                // If the history file cannot be read, execution still works with a fresh history
                // rather than failing the constructor.
                try
                {
                    _historyCommands = new Commands(_historyPath);
                }
                catch (Exception)
                {
                    // some error loading the history -> create new history
                    _historyCommands = new Commands(500);
                }
            }
            else
            {
                // create new history
                _historyCommands = new Commands(500);
            }
        }

        public ScriptEngine Engine
        {
            get { return _engine; }
        }

        public Commands History
        {
            get { return _historyCommands; }
        }

        [SuppressMessage("ReSharper", "InconsistentlySynchronizedField")]
        public void SaveHistory()
        {
            // An executor built without a path keeps its history only in memory.
            if (!string.IsNullOrWhiteSpace(_historyPath))
            {
                _historyCommands.Save(_historyPath);
            }
        }

        public IExpressionResult Execute(string expression, ScriptScope scope)
        {
            var result = new ExpressionResult();
            // Blank input returns an empty result without taking the lock or touching the history.
            if (string.IsNullOrWhiteSpace(expression))
            {
                return result;
            }

            // need to synchronize the whole thing, as we are pointing to a common output stream (SetOutput)
            lock (scope.Engine.Runtime)
            {
                result.Input = expression;
                if (_historyCommands!=null)
                {
                    _historyCommands.AddCommand(expression);
                }

                // Captured before the redirect so the finally block can put it back.
                var original = scope.Engine.Runtime.IO.OutputStream;
                try
                {
                    using (var consoleOutput = new MemoryStream())
                    using (var debugReader = new StreamReader(consoleOutput))
                    {
                        // Output is written into the MemoryStream that underlies debugReader, so
                        // the reader can later read back exactly what the script printed.
                        scope.Engine.Runtime.IO.SetOutput(debugReader.BaseStream, Encoding.UTF8);

                        result.ReturnValue = _engine.Execute(expression, scope);

                        // Rewinds to the start, because writing left the position at the end and
                        // ReadToEnd would otherwise return nothing.
                        debugReader.BaseStream.Seek(0, SeekOrigin.Begin);

                        string value = debugReader.ReadToEnd();
                        // Blank output is left as null, so a result shows Output only when the
                        // script printed something visible.
                        if (!string.IsNullOrWhiteSpace(value) && (value != Environment.NewLine))
                        {
                            result.Output = value;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are returned in the result instead of thrown. Input is already
                    // set, but ReturnValue and Output stay unset because the read is skipped.
                    result.Error = ex;
                }
                finally
                {
                    // attempt to restore if there was a previous one
                    if (original != null)
                    {
                        scope.Engine.Runtime.IO.SetOutput(original, Encoding.Default);
                    }
                }
            }
            return result;
        }
    }
}
