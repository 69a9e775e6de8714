namespace Melmedex.MSExcel.ExcelDriver
{
    using System;

    /// <summary>
    /// A singleton class to Lock and Unlock user Control Lock of an ExcelHelper object.
    /// </summary>
    public class ExcelUserControlLocker : IDisposable
    {
        /// <summary>
        /// The ExcelHelper object whose control need to be Locked / Unlocked.
        /// </summary>
        private ExcelHelper _helper;

        /// <summary>
        /// The singleton instance
        /// </summary>
        private static ExcelUserControlLocker _instance = null;

        /// <summary>
        /// Synchronization object.
        /// </summary>
        private static readonly object Synchro = new object();

        /// <summary>
        /// Instance getter for the singleton.
        /// </summary>
        /// <param name="helper">a usable Excel Helper instance.</param>
        /// <returns>The singleton instance.</returns>
        public static ExcelUserControlLocker Instance(ExcelHelper helper)
        {
            // Double-checked locking: the outer test avoids the lock once an instance exists. A
            // helper passed on later calls is ignored until the instance is disposed.
            if (_instance == null)
            {
                lock (Synchro)
                {
                    if (_instance == null)
                    {
                        _instance = new ExcelUserControlLocker(helper);
                    }
                }
            }

            return _instance;
        }

        /// <summary>
        /// Privatized constructor.
        /// </summary>
        /// <param name="helper">The Excel Helper object whose control need to be Locked / Unlocked.</param>
        private ExcelUserControlLocker(ExcelHelper helper)
        {
            _helper = helper;
            // Creating the singleton locks user control at once; it stays locked until Dispose.
            _helper.UserControlLocked = true;
        }

        /// <summary>
        /// IDisposable pattern implementation.
        /// </summary>
        public void Dispose()
        {
            lock (Synchro)
            {
                if (_helper != null)
                {
                    _helper.UserControlLocked = false;
                }

                _helper = null;
                // Clearing the instance lets the next Instance call create a new locker and lock
                // again.
                _instance = null;
            }
        }
    }
}
