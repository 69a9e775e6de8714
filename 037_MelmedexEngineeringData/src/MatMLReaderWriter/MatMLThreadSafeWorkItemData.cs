/*
 * Wraps one unit of parse work as two delegates run in turn, a read phase and then a create phase,
 * and passes this object to each. Invoke picks the next unfinished phase under a lock, so
 * concurrent callers run the phases one after another. It also records the calling worker in
 * CurrentWorkerThread while a phase runs. SharedLoadData keeps a FIFO queue of these items.
 */
using System;
using System.Xml;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.Addins.Infrastructure.Threading;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    public abstract class MatMLThreadSafeWorkItemData : MatMLDataBase
    {
        protected ThreadSafeWorkItem _readFunction;
        protected CustomXmlTextReader _xmlReader;
        protected bool _readComplete;
        public ThreadSafeWorkItem _createFunction;
        protected bool _createComplete;

        protected readonly object _workerLock = new object();
        protected readonly object _invokeLock = new object();
        protected MatMLThreadableDataBase _currentWorkerThread;

        internal MatMLThreadSafeWorkItemData(
            SharedLoadData sharedData,
            ThreadSafeWorkItem readFunction,
            ThreadSafeWorkItem createFunction,
            CustomXmlTextReader reader) : base(sharedData)
        {
            _readFunction = readFunction;
            _createFunction = createFunction;
            _xmlReader = reader;
        }

        /// <summary>
        /// Reads and writes go through _workerLock, so a value set by one thread is seen by other
        /// threads.
        /// </summary>
        public MatMLThreadableDataBase CurrentWorkerThread
        {
            get 
            { 
                lock (_workerLock)
                {
                    return _currentWorkerThread; 
                }
            }
            set 
            { 
                lock (_workerLock)
                {
                    _currentWorkerThread = value;
                }
            }
        }

        public CustomXmlTextReader XmlReader
        {
            get { return _xmlReader; }
        }

        public bool ReadComplete
        {
            get { return _readComplete; }
        }

        public bool CreateComplete
        {
            get { return _createComplete; }
        }

        /// <summary>
        /// The first call runs the read delegate, the second runs the create delegate, and a third
        /// throws. Each flag is set only after its delegate returns. If the delegate throws, the
        /// flag stays false, a later Invoke repeats that phase, and CurrentWorkerThread still names
        /// the worker.
        /// </summary>
        public void Invoke(MatMLThreadableDataBase worker)
        {
            lock (_invokeLock)
            {
                if (!_readComplete)
                {
                    CurrentWorkerThread = worker;
                    _readFunction(this);
                    CurrentWorkerThread = null;
                    _readComplete = true;
                    
                }
                else if (!_createComplete)
                {
                    CurrentWorkerThread = worker;
                    _createFunction(this);
                    CurrentWorkerThread = null;
                    _createComplete = true;
                }
                else
                {
                    throw new Exception("Unexpected Invoke!");
                }
            }
        }

        /// <summary>
        /// Runs the create phase directly, without _invokeLock and without looking at ReadComplete,
        /// so ordering against the read phase is left to the caller.
        /// </summary>
        public void InvokeStep2(MatMLThreadableDataBase worker)
        {
            CurrentWorkerThread = worker;
            _createFunction(this);
            CurrentWorkerThread = null;
            _createComplete = true;
        }
    }
}
