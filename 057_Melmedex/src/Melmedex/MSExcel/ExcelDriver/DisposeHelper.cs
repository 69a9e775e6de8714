namespace Melmedex.MSExcel.ExcelDriver
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Helper that releases COM objects and disposable objects.
    /// </summary>
    public class DisposeHelper : IDisposable
    {
        #region Private Fields // their names should start with an underscore
        /****************************************************
         *      m E M B E R S *
        *****************************************************/

        /// <summary>
        /// The _num errors.
        /// </summary>
        private int _numErrors = 0;

        /// <summary>
        /// The _have com to release.
        /// </summary>
        private bool _haveComToRelease = false;
        #endregion

        #region Destructors, Clean-Ups
        /****************************************************
         *      D E S T R U C T O R S , C L E A N - U P S   *
        *****************************************************/

        /// <summary>
        /// The destructor.
        /// </summary>
        ~DisposeHelper()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            try
            {
                // Do not re-create Dispose clean-up code here.
                // Calling Dispose(false) is optimal in terms of
                // readability and maintainability.
                this.Dispose(false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// The release com object.
        /// </summary>
        /// <param name="o">
        /// The o.
        /// </param>
        /// <typeparam name="T">
        /// Generic type
        /// </typeparam>
        public void DisposeObject<T>(ref T o) where T : class
        {
            // A null reference is ignored and not counted as an error, so releasing the same field
            // twice is harmless.
            if (o == null)
            {
                return;
            }

            try
            {
                if (Marshal.IsComObject(o))
                {
                    // Only one reference count is dropped here; the runtime wrapper may still hold
                    // the object until the collections in Dispose run.
                    Marshal.ReleaseComObject(o);

                    // Recording that a COM release happened lets Dispose force garbage collection
                    // only when it can help.
                    this._haveComToRelease = true;
                }
                else
                {
                    var disposable = o as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            catch
            {
                // Failures are counted rather than thrown, so one bad release never stops the rest
                // of a clean-up sequence.
                this._numErrors++;
            }
            finally
            {
                // The caller's variable is cleared even when the release throws, so it is never
                // used again after this call.
                o = null;
            }
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in 
            // Dispose(bool disposing) above.
            this.Dispose(true);
            // Disposal is complete at this point, so the finalizer would only repeat
            // Dispose(false).
            GC.SuppressFinalize(this);
            if (this._haveComToRelease)
            {
                // Collecting twice with a wait for finalizers in between lets wrappers freed by
                // the first pass be finalized and reclaimed by the second, so Excel sees its
                // references dropped.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                this._haveComToRelease = false;
            }
        }
        #endregion
    }
}
