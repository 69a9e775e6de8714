/*
 * Holds watch expressions as Evaluation objects in an ObservableCollection. Each item that is
 * added or replaced is passed to the debugger's EvaluateExpression from the CollectionChanged
 * handler, which then raises WatchesChanged. ReEvaluate swaps every item for a copy so that each
 * one is evaluated again, and raises only one event. AssignWatchValue evaluates an assignment
 * through the debugger without changing the collection.
 */
using Melmedex.ACT.Interfaces.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melmedex.ACT.Debugger
{
    public class Watches : IEnumerable<Evaluation>
    {
        private readonly IPythonScriptExecutor _executor;
        private readonly ObservableCollection<Evaluation> _watches;
        private readonly DebuggerEngine _debugger;
        private bool _skipWatchChanged;

        /// <summary>
        /// Event fired when the watches changes.
        /// </summary>
        public event EventHandler<EventArgs> WatchesChanged;

        /// <summary>
        /// The handler is attached before any item exists, so every insertion is evaluated.
        /// </summary>
        internal Watches(DebuggerEngine debugger, IPythonScriptExecutor executor)
        {
            _debugger = debugger;
            _executor = executor;
            _watches = new ObservableCollection<Evaluation>();
            _watches.CollectionChanged += OnWatchCollectionChanged;
            _skipWatchChanged = false;
        }

        /// <summary>
        /// Forces all the watches to re-evaluate.
        /// </summary>
        public void ReEvaluate()
        {
            // While this flag is set, each replacement is still evaluated but raises no
            // WatchesChanged. With three watches, that gives three evaluations and one event.
            _skipWatchChanged = true;
            for (var i = 0; i < _watches.Count; i++)
            {
                // A new copied Evaluation is assigned at index i, which raises a Replace action,
                // and the handler evaluates it.
                var updatedWatch = new Evaluation(_watches[i]);
                _watches[i] = updatedWatch;
            }
            // The flag is cleared first; otherwise OnWatchesChanged would drop the single final
            // event.
            _skipWatchChanged = false;
            OnWatchesChanged();
        }

        /// <summary>
        /// Assigns a new value to the given Watch.
        /// </summary>
        /// <param name="watch">Watch to assign a new value.</param>
        /// <param name="value">New value.</param>
        public void AssignWatchValue(Evaluation watch, string value)
        {
            // Blank values and watches that are not in the collection are ignored.
            if (!string.IsNullOrWhiteSpace(value) && _watches.IndexOf(watch) > -1)
            {
                // For the expression x and the value 5, this builds x=5. It is evaluated with the
                // watch's own Executor and is not added to the collection.
                string evalExpression = watch.Expression + "=" + value;
                var updatedWatch = new Evaluation(evalExpression, watch.Executor);
                _debugger.EvaluateExpression(updatedWatch);
            }
        }

        protected virtual void OnWatchesChanged()
        {
            // Suppressed while ReEvaluate is replacing items.
            if (WatchesChanged != null && !_skipWatchChanged)
            {
                WatchesChanged(this, EventArgs.Empty);
            }
        }

        private void OnWatchCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Replace trigger evaluation. Remove, Move and Reset (from Clear) just
            // raise WatchesChanged.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Replace:
                    foreach (var item in e.NewItems)
                    {
                        _debugger.EvaluateExpression((Evaluation)item);
                    }
                    break;
            }
            OnWatchesChanged();
        }

        #region Collection

        public int Count => _watches.Count;

        public Evaluation this[int index]
        {
            get { return _watches[index]; }
            // Assigning through the indexer takes the Replace path, so the new value is evaluated.
            set { _watches[index] = value; }
        }

        /// <summary>
        /// Builds a new Evaluation from the expression text using this collection's executor. The
        /// replacement is evaluated immediately.
        /// </summary>
        public void Replace(int index, string name)
        {
            var watch = new Evaluation(name, _executor);
            _watches[index] = watch;
        }

        public int IndexOf(Evaluation item)
        {
            return _watches.IndexOf(item);
        }

        public void RemoveAt(int index)
        {
            // Removal raises WatchesChanged without any evaluation.
            _watches.RemoveAt(index);
        }

        /// <summary>
        /// The new watch is evaluated at once by the CollectionChanged handler.
        /// </summary>
        public void Add(string name)
        {
            var watch = new Evaluation(name, _executor);
            _watches.Add(watch);
        }

        public void Clear()
        {
            // Raises a Reset action, so no evaluation runs, but WatchesChanged still fires.
            _watches.Clear();
        }

        public bool Contains(Evaluation item)
        {
            return _watches.Contains(item);
        }

        public void CopyTo(Evaluation[] array, int arrayIndex)
        {
            _watches.CopyTo(array, arrayIndex);
        }

        public bool Remove(Evaluation item)
        {
            return _watches.Remove(item);
        }

        public IEnumerator<Evaluation> GetEnumerator()
        {
            return _watches.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _watches.GetEnumerator();
        }
        #endregion
    }
}
