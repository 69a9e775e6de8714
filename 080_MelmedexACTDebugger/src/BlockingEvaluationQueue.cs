/*
 * Queues pairs of an evaluation and the frame scope it should run in, and lets one thread block
 * while it runs each queued pair in arrival order. Add can be called from other threads while
 * WaitAndConsumeEvaluationQueue is blocked. StopEvaluationQueue cancels the shared token source,
 * which ends the wait. The source is created only in the constructor and never reset, so a stopped
 * instance returns at once from any later wait.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Melmedex.ACT.Debugger
{
    /// <summary>
    /// Blocking collection for execution of expressions while paused.
    /// </summary>
    public class BlockingEvaluationQueue
    {
        private BlockingCollection<Tuple<Evaluation, FrameScope>> _expressionExecutionQueue;
        private CancellationTokenSource _cts;
        public BlockingEvaluationQueue()
        {
            _cts = new CancellationTokenSource();
            _expressionExecutionQueue = new BlockingCollection<Tuple<Evaluation, FrameScope>>();
        }

        /// <summary>
        /// Adds expression to execution queue.
        /// </summary>
        /// <param name="evaluation"></param>
        /// <param name="scope"></param>
        public void Add(Evaluation evaluation, FrameScope scope)
        {
            _expressionExecutionQueue.Add(new Tuple<Evaluation, FrameScope>(evaluation, scope));
        }
        /// <summary>
        /// Blocking method that consumes the queue until contents are depleted.
        /// </summary>
        public void WaitAndConsumeEvaluationQueue()
        {
            try
            {
                // The enumeration blocks while the queue is empty rather than ending, so only
                // cancellation ends this loop; its OperationCanceledException is swallowed by the
                // catch below.
                foreach (var tuple in _expressionExecutionQueue.GetConsumingEnumerable(_cts.Token))
                {
                    // This skips an item that was already taken if cancellation arrived just
                    // before it would run.
                    if (_cts.Token.IsCancellationRequested)
                    {
                        return;
                    }

                    var evaluation = tuple.Item1;
                    var scope = tuple.Item2;
                    // Evaluation.Execute records failures in its own task, so a failing expression
                    // does not end the loop.
                    evaluation.Execute(scope);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        public void StopEvaluationQueue()
        {
            if (_expressionExecutionQueue != null)
            {
                _cts.Cancel();
            }
        }
    }
}
