/*
 * Runs one coupled update across a set of client containers. BeginUpdate starts the update command
 * on each container without waiting and keeps one pending result per container. The arguments
 * carry the coupling service host and port, the update options, the restart flag and, when
 * available, licensing details. WaitForUpdateToComplete must come after BeginUpdate: it polls
 * every pending result until all have finished, sends the stop command to each client if the
 * coupling service stops without a shutdown code, and turns the first failure into a
 * CoupledUpdateErroredException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.MultiphysicsCoupling.Core.DataModel;
using Melmedex.MultiphysicsCoupling.Core.Providers.Objects.Interfaces;
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.MultiphysicsCoupling.Core.Core
{
    internal class CouplingUpdateRunner
    {
        /// <summary>
        /// Command names and argument keys used when starting and stopping the clients; the host
        /// and port keys go into every update's argument dictionary.
        /// </summary>
        internal const string CoupledUpdateCommandName = "UpdateWithCoupling";
        internal const string CoupledStopCommandName = "StopWithCoupling";
        internal const string CoupledUpdateArgumentNameServiceHost = "CouplingServiceHost";
        internal const string CoupledUpdateArgumentNameServicePort = "CouplingServicePort";

        /// <summary>
        /// Write-only; the value is read only when BeginUpdate builds the arguments, so setting it
        /// after BeginUpdate changes nothing.
        /// </summary>
        internal bool Restart
        {
            set
            {
                this.restart = value;
            }
        }

        /// <summary>
        /// Zero before BeginUpdate; afterwards one per client container, because each loop pass
        /// adds exactly one result.
        /// </summary>
        protected int CommandAsyncResultCount
        {
            get
            {
                return this.commandAsyncResults.Count;
            }
        }

        private readonly List<DataContainerReference> coupledClientContainers;
        private readonly ICouplingServiceInformationProvider serviceInformationProvider;
        private readonly ICurrentSystemNameProvider systemNameProvider;
        private readonly IInvokeMethodAsyncProvider asyncMethodInvoker;
        private readonly IInvokeMethodAndWaitProvider synchronousMethodInvoker;
        private readonly List<ICommandAsyncResultProvider> commandAsyncResults = new List<ICommandAsyncResultProvider>();
        private readonly UpdateOptions updateOptions;
        private bool restart;
        private bool updateCalled;

        /// <summary>
        /// Uses the default providers and passes null update options, which reach each client as a
        /// null "UpdateOptions" argument.
        /// </summary>
        internal CouplingUpdateRunner(IEnumerable<DataContainerReference> coupledClientContainers, ICouplingServiceInformationProvider serviceInformationProvider)
            : this(coupledClientContainers,
                   serviceInformationProvider,
                   new CurrentSystemNameProvider(),
                   new InvokeMethodAsyncProvider(),
                   new InvokeMethodAndWaitProvider(),
                   null)
        {
        }

        internal CouplingUpdateRunner(IEnumerable<DataContainerReference> coupledClientContainers, ICouplingServiceInformationProvider serviceInformationProvider, UpdateOptions updateOptions)
            : this(coupledClientContainers, 
                   serviceInformationProvider, 
                   new CurrentSystemNameProvider(), 
                   new InvokeMethodAsyncProvider(), 
                   new InvokeMethodAndWaitProvider(), 
                   updateOptions)
        {
        }

        /// <summary>
        /// Lets a subclass inject its own providers. Every provider is required, but updateOptions
        /// may be null.
        /// </summary>
        protected CouplingUpdateRunner(IEnumerable<DataContainerReference> coupledClientContainers, ICouplingServiceInformationProvider serviceInformationProvider, ICurrentSystemNameProvider systemNameProvider, IInvokeMethodAsyncProvider asyncMethodInvoker, IInvokeMethodAndWaitProvider synchronousMethodInvoker, UpdateOptions updateOptions)
        {
            if (coupledClientContainers == null)
            {
                throw new ArgumentNullException("coupledClientContainers");
            }
            if (serviceInformationProvider == null)
            {
                throw new ArgumentNullException("serviceInformationProvider");
            }
            if (systemNameProvider == null)
            {
                throw new ArgumentNullException("systemNameProvider");
            }
            if (asyncMethodInvoker == null)
            {
                throw new ArgumentNullException("asyncMethodInvoker");
            }
            if (synchronousMethodInvoker == null)
            {
                throw new ArgumentNullException("synchronousMethodInvoker");
            }

            // The copy fixes the container order. WaitForUpdateToComplete pairs containers with
            // results by position, which only holds if this list is not changed after BeginUpdate.
            this.coupledClientContainers = new List<DataContainerReference>(coupledClientContainers);
            this.serviceInformationProvider = serviceInformationProvider;
            this.systemNameProvider = systemNameProvider;
            this.asyncMethodInvoker = asyncMethodInvoker;
            this.synchronousMethodInvoker = synchronousMethodInvoker;
            this.updateOptions = updateOptions;
        }

        internal void BeginUpdate(IFullContext context)
        {
            // The flag is set before any command starts. If InvokeAsync throws partway through,
            // the runner cannot be started again and holds results only for the containers already
            // started.
            if (this.updateCalled)
            {
                throw new InvalidOperationException("Update can only be called once");
            }

            this.updateCalled = true;
            foreach (DataContainerReference container in this.coupledClientContainers)
            {
                ArgumentDictionary arguments = new ArgumentDictionary
                                                       {
                                                           { "Container", container },
                                                           { CoupledUpdateArgumentNameServiceHost, this.serviceInformationProvider.Host },
                                                           { CoupledUpdateArgumentNameServicePort, this.serviceInformationProvider.Port },
                                                           { "UpdateOptions", this.updateOptions},
                                                           { "Restart", this.restart }
                                                       };
                // Licensing arguments are added only when the provider reports licensing info;
                // otherwise the clients get no licensing keys at all.
                if (this.serviceInformationProvider.HasLicensingInfo)
                {
                    arguments.Add("CouplingLicensingId", this.serviceInformationProvider.LicensingId);
                    arguments.Add("CouplingLicensingPort", this.serviceInformationProvider.LicensingPort);
                    arguments.Add("CouplingLicensingHost", this.serviceInformationProvider.LicensingHost);
                }

                ICommandAsyncResultProvider commandAsyncResult = this.asyncMethodInvoker.InvokeAsync(context, container, CoupledUpdateCommandName, arguments);

                this.commandAsyncResults.Add(commandAsyncResult);
            }
        }

        internal void WaitForUpdateToComplete(IProgressHandlerAbortProvider progressHandlerAborter, IShutdownCodeProvider shutdownCodeProvider, IMultiphysicsCouplingService scService)
        {
            if (!this.updateCalled)
            {
                throw new InvalidOperationException("BeginUpdate must be called first");
            }

            Exception exception = null;
            string systemName = string.Empty;
            int index = 0;

            // Builds one polling record per container and its pending result, so each result is
            // checked and counted at most once.
            CouplingUpdateData[] updateDatas = FunctionalOperations.Map2((DataContainerReference container, ICommandAsyncResultProvider results) => new CouplingUpdateData(container, results), this.coupledClientContainers, this.commandAsyncResults).ToArray();
            bool abort = false;
            // index counts finished commands and the loop ends when it reaches the result count;
            // with no containers the loop is skipped and the method returns quietly. Each pass
            // visits every unfinished command with a 1 s wait. With three pending commands and the
            // service still running, a pass takes up to about 3 s.
            while (index < this.commandAsyncResults.Count)
            {
                foreach (CouplingUpdateData updateData in updateDatas)
                {
                    if (updateData.CommandFinished == false)
                    {
                        // While the service is down, each unfinished command adds a 2 s pause per
                        // pass. A stop is sent only when ShutdownCode is -1; any other code just
                        // keeps waiting. CommandAborted ensures each container is stopped once.
                        // For example, two pending clients get one stop each, and the loop still
                        // waits until both results complete or throw.
                        if (scService.IsRunning() == false)
                        {
                            Thread.Sleep(2000);
                            if (shutdownCodeProvider.ShutdownCode == -1 && updateData.CommandAborted == false)
                            {
                                //If you ended up in this clause the coupled engine likely crashed or was otherwise taken out unexpectedly.  
                                //We need to abort all the clients here with some expectation of failure
                                abort = true;
                                this.AbortUpdateForContainer(updateData.Container);
                                updateData.CommandAborted = true;
                            }
                        }
                        try
                        {
                            // A poll that times out returns false and the command is revisited on
                            // the next pass; true marks it finished so index grows once per
                            // command.
                            var isComplete = updateData.CommandAsyncResult.Wait(1000, false);
                            if (isComplete)
                            {
                                updateData.CommandFinished = true;
                                ++index;
                            }
                        }
                        catch (Exception resultException)
                        {
                            // A throwing result also counts as finished so the loop can end. Only
                            // the first exception is kept; its system name is looked up and the
                            // progress handler is aborted once, and later exceptions are dropped.
                            updateData.CommandFinished = true;
                            ++index;
                            if (exception == null)
                            {
                                exception = resultException;
                                systemName = this.systemNameProvider.GetCurrentSystemName(updateData.Container);
                                progressHandlerAborter.AbortDueToError(systemName);
                            }
                        }
                    }
                }
            }

            // The crash error wins: if a client also failed, that recorded exception is discarded
            // and only this message is thrown.
            if (abort)
            {
                throw new CoupledUpdateErroredException(Message.Format("The SC Service crashed or ended unexpectedly."));
            }

            if (exception != null)
            {
                // The message joins the failing system's name with the inner exception's text, and
                // the original exception is kept as InnerException.
                string message = Message.Format("The coupled update for system ");
                message += systemName;
                message += Message.Format(" threw an exception. ");
                message += exception.Message;
                throw new CoupledUpdateErroredException(message, exception);
            }
        }

        /// <summary>
        /// Sends the stop command with only the container argument and blocks until it returns, so
        /// polling of the other clients pauses meanwhile.
        /// </summary>
        protected void AbortUpdateForContainer(DataContainerReference dataContainerReference)
        {
            ArgumentDictionary arguments = new ArgumentDictionary
                                                    {
                                                        { "Container", dataContainerReference }
                                                    };
            this.synchronousMethodInvoker.InvokeAndWait(dataContainerReference, CoupledStopCommandName, arguments);
        }

        /// <summary>
        /// Carries the standard exception constructors, including the serialization one that the
        /// Serializable attribute needs for the type to be rebuilt from serialized data.
        /// </summary>
        [Serializable]
        public class CoupledUpdateErroredException : Exception
        {
            public CoupledUpdateErroredException()
            {
            }

            public CoupledUpdateErroredException(string message)
                : base(message)
            {
            }

            public CoupledUpdateErroredException(string message, Exception innerException)
                : base(message, innerException)
            {
            }

            protected CoupledUpdateErroredException(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
            }
        }

        /// <summary>
        /// Polling state for one client. CommandFinished keeps a command from being counted twice,
        /// and CommandAborted keeps it from being stopped twice.
        /// </summary>
        private class CouplingUpdateData
        {
            internal DataContainerReference Container;
            internal ICommandAsyncResultProvider CommandAsyncResult;
            internal bool CommandFinished;
            internal bool CommandAborted;

            internal CouplingUpdateData(DataContainerReference container, ICommandAsyncResultProvider commandAsyncResult)
            {
                Container = container;
                CommandAsyncResult = commandAsyncResult;
                CommandFinished = false;
                CommandAborted = false;
            }
        }
    }
}
