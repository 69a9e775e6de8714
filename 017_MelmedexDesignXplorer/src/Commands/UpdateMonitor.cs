/*
 * Tracks which model containers are being updated, each mapped to its evaluation container, and
 * raises OnAllUpdatesCompleted when the last tracked update ends or the project is replaced.
 * UpdateRegister wraps one update in a disposable scope: its constructor registers the container
 * and optionally a license context, and Dispose reports completion and releases that context, so a
 * using block keeps the calls paired. Map access happens under a private lock, and the event is
 * raised after the lock is released.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.DataModel;
using Melmedex.Utilities;
namespace Melmedex.DesignXplorer.Commands
{
    /// <summary>
    /// Singleton that is notified when all active updates have been completed.
    /// </summary>
    public class UpdateMonitor : Singleton<UpdateMonitor>
    {
        /// <summary>
        /// Map from model DataContainerReference to its evaluation DataContainerReference.
        /// </summary>
        private readonly Dictionary<DataContainerReference, DataContainerReference> _activeUpdates;

        private readonly object _lock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateMonitor"/> class.
        /// </summary>
        private UpdateMonitor()
        {
            _activeUpdates = new Dictionary<DataContainerReference, DataContainerReference>();
        }

        public event OnAllUpdatesCompletedEventHandler OnAllUpdatesCompleted;

        internal void RegisterUpdate(IQueryContext context, DataContainerReference modelContainer)
        {
            lock (_lock)
            {
                // A container can have only one active update; a second registration throws before
                // anything is added.
                if (_activeUpdates.ContainsKey(modelContainer))
                    throw new ApplicationException(Message.Format("{0} is already updating.", modelContainer.Name));

                DataContainerReference evalContainer = Addin.GetEvaluationContainerReference(context, modelContainer.Name);

                _activeUpdates.Add(modelContainer, evalContainer);
            }
        }

        internal void UpdateCompleted(DataContainerReference modelContainer)
        {
            bool updatesAreCompletres = false;

            lock (_lock)
            {
                if (!_activeUpdates.Remove(modelContainer))
                {
                    // An unregistered completion still reaches the count check, so the event fires
                    // if no updates remain.
                    Singleton<KeepObjectAlive>.Instance.Clean();

                    TraceWriter.WriteLine("{0} was not registered.", modelContainer.Name);
                }

                // Captured inside the lock so the decision uses a consistent count, while handlers
                // run after the lock is released.
                updatesAreCompletres = _activeUpdates.Count == 0;
            }

            if (updatesAreCompletres && OnAllUpdatesCompleted != null)
                OnAllUpdatesCompleted();
        }

        internal void ProjectHasBeenReplaced()
        {
            lock (_lock)
            {
                _activeUpdates.Clear();
            }

            // Raised unconditionally, since clearing leaves no active updates.
            if (OnAllUpdatesCompleted != null)
                OnAllUpdatesCompleted();
        }

        public bool IsActive(DataContainerReference container)
        {
            bool isActive;

            lock (_lock)
            {
                // Matches either side of the map, so an evaluation container counts as active
                // while its model updates; ContainsValue scans every entry.
                isActive = _activeUpdates.ContainsKey(container) || _activeUpdates.ContainsValue(container);
            }

            return isActive;
        }

        public bool HasActiveUpdates()
        {
            bool hasUpdates;

            lock (_lock)
            {
                hasUpdates = _activeUpdates.Count > 0;
            }

            return hasUpdates;
        }
    }


    public class UpdateRegister : IDisposable
    {
        private readonly DataContainerReference _container;

        private readonly bool _registerLicenseContext;

        public UpdateRegister(IQueryContext context, DataContainerReference container, bool registerLicenseContext = true)
        {
            // Registration runs first, so if the container is already updating the constructor
            // throws and no license context is registered.
            Singleton<UpdateMonitor>.Instance.RegisterUpdate(context, container);

            _container = container;
            _registerLicenseContext = registerLicenseContext;

            if (registerLicenseContext)
            {
                Singleton<LicenseManager>.Instance.RegisterContext();
            }
        }

        public void Dispose()
        {
            Singleton<UpdateMonitor>.Instance.UpdateCompleted(_container);

            // Unregisters only when the constructor registered, keeping license register and
            // unregister calls paired.
            if (_registerLicenseContext)
            {
                Singleton<LicenseManager>.Instance.UnregisterContext();
            }
        }
    }
}
