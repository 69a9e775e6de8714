/*
 * Holds a Python expression and the executor to run it with. Execute runs it against a frame scope
 * and publishes the outcome through a task, so a caller on another thread can await ResultASync
 * while the paused debugger runs the queued evaluation.
 */
using Melmedex.ACT.Interfaces.Common;
using System;
using System.Threading.Tasks;

namespace Melmedex.ACT.Debugger
{
    public class Evaluation
    {
        private string _expression;
        private IPythonScriptExecutor _executor;
        private TaskCompletionSource<IExpressionResult> _taskCompletionSource;

        public Evaluation(string expression, IPythonScriptExecutor scriptExecutor)
        {
            _expression = expression;
            _taskCompletionSource = new TaskCompletionSource<IExpressionResult>();
            _executor = scriptExecutor;
        }

        /// <summary>
        /// The copy shares the expression and executor but gets a fresh completion source, so the
        /// same expression can be queued again for a new result.
        /// </summary>
        public Evaluation(Evaluation other)
        {
            _expression = other._expression;
            _executor = other._executor;
            _taskCompletionSource = new TaskCompletionSource<IExpressionResult>();
        }

        public string Expression
        {
            get { return _expression; }
        }

        public Task<IExpressionResult> ResultASync
        {
            get { return _taskCompletionSource.Task; }
        }

        public IPythonScriptExecutor Executor
        {
            get { return _executor; }
        }

        public void Execute(FrameScope scope)
        {
            try
            {
                var result = scope.Execute(Expression, Executor);
                // A completion source can complete only once, so each instance yields one result.
                _taskCompletionSource.SetResult(result);
            }
            catch(Exception ex)
            {
                // The exception is stored in the task rather than thrown, so the caller sees it
                // when awaiting and the consuming loop keeps running.
                _taskCompletionSource.SetException(ex);
            }
        }

    }
}
