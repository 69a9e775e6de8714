/*
 * Bundles one live link to the Mechanical process: the remoting connection, the application API
 * wrapper and the event-handler object, plus start options fixed at construction. The constructor
 * adds the event handlers to the shared Addin.StaticHelper.ApplicationToAddinEventHandlers
 * collection, and the private Dispose(bool) takes them out again. SetupRemotingConnection is the
 * entry point after construction: it binds this instance into a SimulationConnection, applies
 * pending editor locks, sets state-event behaviour, registers with the design-point handler, then
 * handles licensing and activation. Dispose also disposes the remoting connection, while
 * DisposeWithoutKillingConnection leaves it undisposed.
 */
#region using Directives

using System;
using System.Collections.Generic;

using Melviren.IPC.Remoting.Server;

using Melmedex.Simulation.Core.Commands;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.StaticHelpers;

#endregion using Directives

namespace Melmedex.Simulation.Core.DataModel
{
    public class SimulationProcessConnection : IDisposable
    {
        private readonly ServerToClientConnection addinToApplicationConnection;
        private readonly ISimulationHelperWrapper mechanicalApplicationApi;
        private readonly SimulationEventHandlers applicationToAddinEventHandlers;
        private readonly SimulationStartMode simulationStartMode;
        private readonly bool startAsReadOnly;
        private readonly bool isHidden;

        /// <summary>
        /// Set by Dispose(bool) so later disposal calls do not try to remove the handlers from the
        /// shared collection again.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// SPCY 187341
        /// </summary>
        private readonly object lockObject = new object();

        public SimulationProcessConnection(
            ServerToClientConnection addinToApplicationConnection,
            ISimulationHelperWrapper mechanicalApplicationApi,
            SimulationEventHandlers applicationToAddinEventHandlers,
            SimulationStartMode simulationStartMode,
            bool startAsReadOnly,
            bool isHidden)
        {
            this.addinToApplicationConnection = addinToApplicationConnection;
            this.mechanicalApplicationApi = mechanicalApplicationApi;
            this.applicationToAddinEventHandlers = applicationToAddinEventHandlers;
            // Only non-null handlers are added to the shared collection; Dispose(bool) checks
            // Contains before removing.
            if (applicationToAddinEventHandlers != null)
            {
                Addin.StaticHelper.ApplicationToAddinEventHandlers.Add(this.applicationToAddinEventHandlers);
            }
            this.simulationStartMode = simulationStartMode;
            this.startAsReadOnly = startAsReadOnly;
            this.isHidden = isHidden;
        }

        public ServerToClientConnection AddinToApplicationConnection
        {
            get { return addinToApplicationConnection; }
        }

        public ISimulationHelperWrapper MechanicalApplicationApi
        {
            get { return mechanicalApplicationApi; }
        }

        public SimulationEventHandlers ApplicationToAddinEventHandlers
        {
            get { return applicationToAddinEventHandlers; }
        }

        public SimulationStartMode SimulationStartMode
        {
            get { return simulationStartMode; }
        }

        public bool StartAsReadOnly
        {
            get { return startAsReadOnly; }
        }

        public bool IsHidden
        {
            get { return isHidden; }
        }

        public void SetupRemotingConnection(
            IFullContext context,
            SimulationConnection connectionObject,
            List<String> licenseCapabilityList,
            MechanicalApplicationSettings mechanicalApplicationSettings,
            bool requireLicense)
        {
            // Must run first: it stores this instance in the connection object, and until then
            // connectionObject.MechanicalApplicationApi returns null and IsRunning returns false.
            SetupSimulationRemotingConnection(context, connectionObject);

            // License checkout and preference loading happen only when settings are passed; the
            // license check below runs either way.
            if (mechanicalApplicationSettings != null)
            {
                connectionObject.MechanicalApplicationApi.CheckoutDefaultLicense(
                        String.Join(",", licenseCapabilityList),
                        mechanicalApplicationSettings.HeldLicenseId,
                        mechanicalApplicationSettings.LicenseStatsId);

                connectionObject.MechanicalApplicationApi.LoadPreferences();
            }
            // The cached flag is what EnforceMechanicalLicensing reads.
            connectionObject.MechanicalApplicationApi.MechanicalHasLicense =
                connectionObject.MechanicalApplicationApi.MechanicalEditorHasLicense();
            // IsRunning is evaluated now, after setup, and passed as
            // wasMechanicalRunningPreviously, so a connected client suppresses the warning.
            EnforceMechanicalLicensing(
                connectionObject,
                requireLicense,
                connectionObject.IsRunning());
            // Null settings skip activation, as do settings marked hidden.
            if (mechanicalApplicationSettings != null
                && !mechanicalApplicationSettings.IsHidden)
            {
                connectionObject.MechanicalApplicationApi.ActivateWB(mechanicalApplicationSettings.IsBatchMode);
            }
        }

        private void SetupSimulationRemotingConnection(IFullContext callbackContext, SimulationConnection connectionObject)
        {
            MechanicalApplicationApi.InitializeApplicationEventHandlers();
            connectionObject.SetMechanicalConnectionData(
                callbackContext,
                this);

            // Locks requested through LockEditor before this connection existed raise the
            // reference count; they are applied here, but only for a running non-batch client.
            if (connectionObject.ShouldLockEditorOnStartup
                && connectionObject.IsRunningUI())
            {
                connectionObject.MechanicalApplicationApi.LockEditor();
            }
            // A batch client passes true to SetAllStateEventsSynchronous, an interactive one
            // false.
            SetStateEventsSynchronousBehavior(AddinToApplicationConnection.IsClientBatch(), connectionObject);

            // ClearMechanicalProcessConnectionData removes this registration again with
            // RemoveConnectionReference on the same container reference.
            Addin.StaticHelper._designPointEvtHandler.AddConnectionReference(
                connectionObject.Container.ContainerReference,
                this);
        }

        private void SetStateEventsSynchronousBehavior( bool bInBatch, SimulationConnection connectionObject)
        {

            connectionObject.MechanicalApplicationApi.SetAllStateEventsSynchronous( bInBatch );
        }

        private void EnforceMechanicalLicensing(
            SimulationConnection connectionObject,
            bool requireLicense,
            bool wasMechanicalRunningPreviously)
        {
            // Without a license, a required license throws AddinUserException; otherwise a warning
            // is published only when the client was not running; with a license nothing happens.
            if (!connectionObject.MechanicalApplicationApi.MechanicalHasLicense)
            {
                if (requireLicense)
                {
                    throw new Addins.Infrastructure.Exceptions.AddinUserException(
                        Addin.GetDoesntHaveValidLicenseErrorMessage());
                }
                if (!wasMechanicalRunningPreviously)
                {
                    ErrorHelper.PublishWarningMessage(Addin.GetDoesntHaveValidLicenseErrorMessage());
                }
            }
        }

        /// <summary>
        /// SPCY 187341
        /// </summary>
        public void DisposeWithoutKillingConnection()
        {
            // The lock serialises both public disposal paths around the shared-collection removal.
            lock (lockObject)
            {
                Dispose(true);
            }

            GC.SuppressFinalize(this);
        }

        public void Dispose()
        {
            lock (lockObject)
            {
                Dispose(true);
            }

            // Only this path disposes the remoting connection, and it does so outside the lock.
            AddinToApplicationConnection.Dispose();
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Removal needs disposing true, no earlier disposal, and the handlers still present in
            // the shared collection.
            if (disposing && !disposed && Addin.StaticHelper.ApplicationToAddinEventHandlers.Contains(applicationToAddinEventHandlers))
            {
                Addin.StaticHelper.ApplicationToAddinEventHandlers.Remove(applicationToAddinEventHandlers);
            }
            // Set even when nothing was removed, so any later call skips the removal.
            disposed = true;
        }
    }
}
