/*
 * Two disposable guards, each holding a proxy and calling one method on it exactly once when
 * disposed or finalized: MultipleCommandBlock calls EndCommandBlock, and ACLEFreeCommandBlock
 * calls UseACLE. Neither constructor calls the proxy, so a caller starts the matching state itself
 * and wraps the work in a using block.
 */
using System;

namespace Melmedex.CFX.Foundation.App
{
    internal class MultipleCommandBlock : IDisposable
    {
        CUEApplicationProxy _proxy;

        public MultipleCommandBlock(CUEApplicationProxy proxy)
        {
            _proxy = proxy;
        }

        ~MultipleCommandBlock()
        {
            DoDispose();
        }

        #region IDisposable Members

        public void Dispose()
        {
            DoDispose();
            GC.SuppressFinalize(this);
        }

        bool _disposed;
        private void DoDispose()
        {
            // The _disposed flag keeps the proxy call to one, even if Dispose runs more than once.
            // A null proxy is tolerated and just marks the object disposed.
            if (!_disposed)
            {
                if (_proxy != null)
                {
                    _proxy.EndCommandBlock();
                }
                _disposed = true;
            }
        }

        #endregion
    }

    internal class ACLEFreeCommandBlock : IDisposable
    {
        CUEApplicationProxy _proxy;

        public ACLEFreeCommandBlock(CUEApplicationProxy proxy)
        {
            _proxy = proxy;
        }

        ~ACLEFreeCommandBlock()
        {
            DoDispose();
        }

        #region IDisposable Members

        public void Dispose()
        {
            DoDispose();
            GC.SuppressFinalize(this);
        }

        bool _disposed;
        private void DoDispose()
        {
            if (!_disposed)
            {
                if (_proxy != null)
                {
                    _proxy.UseACLE();
                }
                _disposed = true;
            }
        }

        #endregion


    }
}
