using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.DesignXplorer.DataModel;

namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Suspends the database observer for the time active.
    /// </summary>
    public class SuspendParameterSetDataBaseObserver : IDisposable
    {
        private readonly ParameterSetDataBaseObserver _dataBaseObserver;
        private readonly IProtectedContext _context;

        /// <summary>
        /// Initializes a new instance of the <see cref="SuspendParameterSetDataBaseObserver"/> class.
        /// </summary>
        public SuspendParameterSetDataBaseObserver(IProtectedContext context)
        {
            _context = context;

            // The observer is unsubscribed so that bulk changes are not handled one event at a
            // time.
            _dataBaseObserver = Addin.ParameterSetObserver;
            if (_dataBaseObserver != null)
            {
                // Unsubscribe
                _dataBaseObserver.UnsubscribeEvent();
            }
        }

        /// <summary>
        /// Subscribe base.
        /// </summary>
        public void Dispose()
        {
            if (_dataBaseObserver != null)
            {
                // Update cache
                _dataBaseObserver.UpdateDataBase(_context);

                // Force notification to be sent
                _context.EventManager.PublishAndWait(new DXLinkUpdatedEvent("NewLink"));

                // Subscribe back
                _dataBaseObserver.SubscribeEvent(_context);
            }
        }
    }
}
