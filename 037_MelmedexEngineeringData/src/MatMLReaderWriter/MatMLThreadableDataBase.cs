/*
 * Runs one or two load tasks for a parse worker and records how the run ended. Start hands
 * StartWrapper to a delegate's BeginInvoke. StartWrapper resets the state fields, runs the tasks,
 * and then publishes the running, success and exception fields together under _stateChangeLock, so
 * readers of these properties see one consistent outcome. Join waits for the run through
 * EndInvoke. A task failure marks the shared load as failed, which stops SharedLoadData from
 * creating further thread load data.
 */
using System;
using System.Threading;
using Melmedex.EngineeringData.Core;
using Melmedex.Addins.Infrastructure.Threading;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    public abstract class MatMLThreadableDataBase : MatMLDataBase
    {
        protected readonly object _stateChangeLock = new object();
        private ThreadedLoadDataStart _task1;
        private ThreadedLoadDataStart _task2;
        protected ParameterizedThreadStart _threadStart;
        protected IAsyncResult _asyncResult;
        protected ThreadWrapper _thread;
        protected int _threadIndex;
        protected CustomXmlTextReader _reader;

        protected bool _completedSuccessfully;
        protected Exception _exception;
        protected bool _exceptionOccured;
        protected bool _isRunning;
        protected bool _joined;

        internal MatMLThreadableDataBase(
            SharedLoadData sharedData,
            ThreadWrapper thread,
            int threadIndex,
            CustomXmlTextReader reader,
            ThreadedLoadDataStart task1,
            ThreadedLoadDataStart task2) : base(sharedData)
        {

            _reader = reader;
            _thread = thread;
            _threadIndex = threadIndex;
            _task1 = task1;
            _task2 = task2;
            // Built once per object so that Start and Join use the same delegate; EndInvoke must
            // be called on the delegate that began the call.
            _threadStart = new ParameterizedThreadStart(StartWrapper);
        }

        internal bool IsThreaded
        {
            get { return Thread != null; }
        }

        internal bool IsRunning
        {
            get
            {
                lock (_stateChangeLock)
                {
                    return _isRunning;
                }
            }
        }

        internal CustomXmlTextReader XmlReader
        {
            get { return _reader; }
        }

        internal ThreadWrapper Thread
        {
            get { return _thread; }
        }

        internal int ThreadIndex
        {
            get { return _threadIndex; }
        }

        internal bool CompletedSuccessfully
        {
            get { lock (_stateChangeLock) { return _completedSuccessfully; } }
            set { _completedSuccessfully = value; }
        }

        internal bool ExceptionOccured
        {
            get { lock (_stateChangeLock) { return _exceptionOccured; } }
            set { _exceptionOccured = value; }
        }

        internal Exception Exception
        {
            get { lock (_stateChangeLock) { return _exception; } }
            set { _exception = value; }
        }

        internal bool Joined
        {
            get { return _joined; }
        }

        /// <summary>
        /// The wrapper is built around StartWrapper, which expects a MatMLThreadableDataBase as its
        /// argument.
        /// </summary>
        public static ThreadWrapper NewThread()
        {
            return new ThreadWrapper(new ParameterizedThreadStart(StartWrapper));
        }

        /// <summary>
        /// Runs the tasks outside the lock so state readers are not blocked for the whole run.
        /// Exceptions are caught and stored here instead of propagating, so Join's EndInvoke
        /// returns normally and callers read ExceptionOccured and Exception.
        /// </summary>
        private static void StartWrapper(object data)
        {
            MatMLThreadableDataBase tData = data as MatMLThreadableDataBase;

            lock (tData._stateChangeLock)
            {
                tData._isRunning = true;
                tData._completedSuccessfully = false;
                tData._exception = null;
                tData._exceptionOccured = false;
                tData._joined = false;
            }

            bool complete = false;
            Exception ex = null;
            bool exOccured = false;
            try
            {
                tData.DoTasks();
                complete = true;
            }
            catch (Exception e)
            {
                // Setting LoadFailed makes NewThreadLoadData return null from now on.
                tData.SharedData.LoadFailed = true;
                exOccured = true;
                ex = e;
                complete = false;
            }

            lock (tData._stateChangeLock)
            {
                tData._isRunning = false;
                tData._exception = ex;
                tData._exceptionOccured = exOccured;
                tData._completedSuccessfully = complete;
            }
        }

        /// <summary>
        /// Runs task1 before task2 and skips either one if it is null; if task1 throws, task2 does
        /// not run.
        /// </summary>
        private void DoTasks()
        {
            if (_task1 != null)
                _task1(this);
            if (_task2 != null)
                _task2(this);
        }

        /// <summary>
        /// Clears _joined so that Join waits on this new run even if an earlier run was already
        /// joined.
        /// </summary>
        internal void Start()
        {
            lock (_stateChangeLock)
            {
                _joined = false;
            }
            _asyncResult = _threadStart.BeginInvoke(this, null, null);
        }

        /// <summary>
        /// The _joined check lets Join be called more than once while EndInvoke runs only once per
        /// Start.
        /// </summary>
        internal void Join()
        {
            if (_joined)
                return;

            _threadStart.EndInvoke(_asyncResult);
            _joined = true;
        }

        /// <summary>
        /// Does nothing for an object without a thread wrapper. Otherwise it asks the shared data
        /// to abort the whole load, which sets LoadFailed. It discards any exception from that call
        /// and marks this object as not running.
        /// </summary>
        internal void Abort()
        {
            if (Thread == null)
                return;

            try
            {
                SharedData.AbortLoad();
            }
            catch (Exception)
            {
            }

            _isRunning = false;
        }
    }
}
