using System;
using System.Collections.Generic;
using System.Linq;
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ExternalConnectionAddin.CustomSystems.Queries;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands
{
    /// <summary>
    /// This command handles the "refreshing" of the component.
    /// It consumes any upstream data changes and prepares the component for an update.
    /// </summary>
    [Command("RefreshGenericTransferComponent")]
    public class RefreshGenericTransferComponentCommand : ICommand
    {
        #region Parameters

        /// <summary>
        /// The container that the refresh has been called on.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// A list of upstream data containers that supply
        /// data to this cell (through a data transfer connection,
        /// etc.)
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public IEnumerable<DataContainerReference> UpstreamList;

        #endregion

        #region Execution

        /// <summary>
        /// Executes the command
        /// </summary>
        public void Execute(IFullContext context)
        {

            if (UpstreamList == null)
            {
                UpstreamList = GetModifiedUpstreamContainersQuery.InvokeAndWait(context, Container, null);
            }
            if (ListOperations.Count(UpstreamList) > 0)
            {
                Dictionary<DataReference, Guid> connections;
                Dictionary<string, List<object>> upstreamData = new Dictionary<string, List<object>>();
                DataReference tracker = GetGenericTransferComponentUpstreamTrackerQuery.InvokeAndWait(Container);

                //To guarantee that the connections in the object have been loaded
                using (context.ContainerReadLock(tracker.Container))
                {
                    connections = (Dictionary<DataReference, Guid>)context.Project.GetProperty(tracker, "Connections");
                }

                foreach (DataContainerReference upstreamContainer in UpstreamList)
                {
                    foreach (DataReference dataReference in connections.Keys)
                    {
                        if (dataReference.Container.Equals(upstreamContainer) && connections.ContainsKey(dataReference))
                        {
                            ArgumentDictionary argDict = new ArgumentDictionary();
                            argDict.Add("ConnectionKey", connections[dataReference]);

                            Output<DataReference> data = new Output<DataReference>();
                            argDict.Add("Data", data);

                            context.InvokeMethodAndWait(dataReference, "RetrieveData", argDict);

                            DataReference outputData = null;
                            if (data.TryGet(ref outputData))
                            {
                                List<string> properties = new List<string>();
                                if (Utilities.Utilities.transferTypePropertyMap.ContainsKey(dataReference.Type) == false)
                                {
                                    properties.Add("TransferFile");
                                }
                                else
                                {
                                    properties.AddRange(Utilities.Utilities.transferTypePropertyMap[dataReference.Type].Keys);
                                }

                                foreach (string prop in properties)
                                {
                                    object value = null;
                                    using (context.ContainerReadLock(outputData.Container))
                                    {
                                        value = context.Project.GetProperty(outputData, prop);
                                    }

                                    if (upstreamData.ContainsKey(dataReference.Type) == false)
                                    {
                                        upstreamData[dataReference.Type] = new List<object>(new object[] { value });
                                    }
                                    else if (upstreamData[dataReference.Type].Contains(value) == false)
                                    {
                                        upstreamData[dataReference.Type].Add(value);
                                    }
                                }
                            }
                        }
                    }
                }

                using (context.ContainerWriteLock(tracker.Container))
                {
                    context.Project.SetProperty(tracker, "UpstreamData", upstreamData);
                }
            }

            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalRefreshed(Container);
            }
        }
        #endregion

        #region Documentation

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n This command handles the \"refreshing\" of the component.\r\n It consumes any upstream data changes and prepares the component for an update.\r\n </summary>";
      if (paramName == "Container")
                return "The container that the refresh has been called on.";
      if (paramName == "UpstreamList")
                return "A list of upstream data containers that supply\r\n data to this cell (through a data transfer connection,\r\n etc.)";
      return null;
        }

        #endregion

        #region Invoke Calls

        #region Invoking InvokeAsync

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshGenericTransferComponentCommand command = new RefreshGenericTransferComponentCommand();
            command.SetContainer(Container);
            command.SetUpstreamList(UpstreamList);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshGenericTransferComponentCommand command = new RefreshGenericTransferComponentCommand();
            command.SetContainer(Container);
            command.SetUpstreamList(UpstreamList);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfig, (ICommandBase)command).Wait();
        }

        #endregion

        #region InvokeAsync with Progress Monitor

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshGenericTransferComponentCommand command = new RefreshGenericTransferComponentCommand();
            command.SetContainer(Container);
            command.SetUpstreamList(UpstreamList);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshGenericTransferComponentCommand command = new RefreshGenericTransferComponentCommand();
            command.SetContainer(Container);
            command.SetUpstreamList(UpstreamList);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, (ICommandBase)command).Wait();
        }

        #endregion

        #region Invoking with InvokeConfiguration

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshGenericTransferComponentCommand command = new RefreshGenericTransferComponentCommand();
            command.SetContainer(Container);
            command.SetUpstreamList(UpstreamList);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshGenericTransferComponentCommand command = new RefreshGenericTransferComponentCommand();
            command.SetContainer(Container);
            command.SetUpstreamList(UpstreamList);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        #endregion

        #region Invoking on CurrentContext with Constructor

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshGenericTransferComponentCommand command = new RefreshGenericTransferComponentCommand();
            command.SetContainer(Container);
            command.SetUpstreamList(UpstreamList);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshGenericTransferComponentCommand command = new RefreshGenericTransferComponentCommand();
            command.SetContainer(Container);
            command.SetUpstreamList(UpstreamList);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfig, (ICommandBase)command).Wait();
        }

        #endregion

        #region Invoking on CurrentContext with Constructor and InvokeConfiguration

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshGenericTransferComponentCommand command = new RefreshGenericTransferComponentCommand();
            command.SetContainer(Container);
            command.SetUpstreamList(UpstreamList);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshGenericTransferComponentCommand command = new RefreshGenericTransferComponentCommand();
            command.SetContainer(Container);
            command.SetUpstreamList(UpstreamList);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        #endregion

        #endregion 

        #region Arguments

        #region Specified Arguments

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new List<string>(value); } }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null) _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new RefreshGenericTransferComponentCommand.
        /// </summary>
        /// <returns></returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshGenericTransferComponentCommand Create()
        {
            return new RefreshGenericTransferComponentCommand();
        }

        /// <summary>
        /// Creates a new RefreshGenericTransferComponentCommand.
        /// </summary>
        /// <param name="Container">
        /// The container that the refresh has been called on.
        /// </param>
        /// <returns></returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshGenericTransferComponentCommand Create(DataContainerReference Container)
        {
            RefreshGenericTransferComponentCommand command = new RefreshGenericTransferComponentCommand();
            command.SetContainer(Container);
            return command;
        }

        /// <summary>
        /// Creates a new RefreshGenericTransferComponentCommand.
        /// </summary>
        /// <param name="Container">
        /// The container that the refresh has been called on.
        /// </param>
        /// <param name="UpstreamList">
        /// A list of upstream data containers that supply
        /// data to this cell (through a data transfer connection,
        /// etc.)
        /// </param>
        /// <returns></returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshGenericTransferComponentCommand Create(DataContainerReference Container, IEnumerable<DataContainerReference> UpstreamList)
        {
            RefreshGenericTransferComponentCommand command = new RefreshGenericTransferComponentCommand();
            command.SetContainer(Container);
            command.SetUpstreamList(UpstreamList);
            return command;
        }

        #endregion

        #region Optional Arguments

        #region Container

        /// <summary>
        /// Sets the Container parameter for the command.
        /// Returns this 
        /// </summary>
        /// <param name="new_Container">
        /// The container that the refresh has been called on.
        /// </param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshGenericTransferComponentCommand SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        #endregion

        #region UpstreamList

        /// <summary>
        /// Sets the UpstreamList parameter for the command.
        /// Returns this 
        /// </summary>
        /// <param name="new_UpstreamList">
        /// A list of upstream data containers that supply
        /// data to this cell (through a data transfer connection,
        /// etc.)
        /// </param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshGenericTransferComponentCommand SetUpstreamList(IEnumerable<DataContainerReference> new_UpstreamList)
        {
            this.UpstreamList = new_UpstreamList;
            _arguments_.Add("UpstreamList");
            return this;
        }

        #endregion

        #endregion

        #endregion

        #region Observing Methods

        #region InvokeAndWait
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        #endregion

        #region InvokeAsync

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        #endregion

        #region InvokeAndWait with Progress Monitor

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        #endregion

        #region InvokeAsync with Progress Monitor

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion

        #endregion
    }
}
