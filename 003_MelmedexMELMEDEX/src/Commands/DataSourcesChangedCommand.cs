using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.MELMEDEX.Core.DataTransfer;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;

namespace Melmedex.MELMEDEX.Commands
{
    /// <summary>
    /// Command executed when data source for the Mapdl container is changed
    /// </summary>
    [Command("DataSourcesChanged", Namespace = "MAPDL", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Expert)]
    public class DataSourcesChangedCommand : ICommand, ICommandBase
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Mapdl container on which the data source is changed
        /// </summary>
        [Parameter(IsOptional = true)]
        public DataContainerReference Container
        {
            get { return container; }
            set { container = value; }
        }
        private DataContainerReference container;

        /// <summary>
        /// Source containers of the Mapdl container
        /// </summary>
        [Parameter(IsOptional = true)]
        public ProjectSchematic.SourceContainerDictionary SourceContainers
        {
            get { return sourceContainers; }
            set { sourceContainers = value; }
        }
        private ProjectSchematic.SourceContainerDictionary sourceContainers;

        /// <summary>
        /// Method invoked to execute the command
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IFullContext context)
        {
            if (this.SourceContainers == null || this.Container == null)
                return;

            if (context.Project.GetContainerType(this.Container) != "Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup")
                return;

            foreach (string transferType in Melmedex.MELMEDEX.Core.Addin.DataTransferInputTypes)
            {
                CreateTransferData(context, transferType, true);
                DeleteTransferData(context, transferType);
            }
            foreach (string transferType in Melmedex.MELMEDEX.Core.Addin.DataTransferReferenceTypes)
            {
                CreateTransferData(context, transferType, false);
                DeleteTransferData(context, transferType);
            }
        }

        /// <summary>
        /// Method to create a temporary data transfer handle to the data source
        /// </summary>
        DataTransferDataObject CreateDataTransferObject(IFullContext context, DataObjectContainer container, DataContainerReference dcr, string type)
        {
            DataTransferDataObject handler = null;
            using (((IWriteLockContainer)context).ContainerWriteLock(dcr))
            {
                using (((IWriteLockContainer)context).ContainerWriteLock(Container))
                {
                    handler = DataTransferDataObject.CreateTransferDataObject(type, string.Empty, container);
                }
                handler.Data = ListOperations.TryFirst(context.Project.GetDataReferencesByType(dcr, type));
                handler.UpstreamContainer = dcr;
            }
            return handler;
        }

        /// <summary>
        /// Method to acquire an actual transfer handle to the data source
        /// </summary>
        void AcquireDataTransfer(IFullContext context, DataObjectContainer container, DataTransferDataObject handler)
        {
            DataReference dr = Melmedex.MELMEDEX.Core.Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", Container);

            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary.Add("DataType", handler.DataType);
            // Acquire data transfer
            Guid key = (Guid)context.InvokeMethodAndWait(handler.Data, "AcquireDataConnection", new ArgumentDictionary(dictionary));
            if (key == Guid.Empty)
            {
                using (((IWriteLockContainer)context).ContainerWriteLock(Container))
                {
                    container.DeleteDataObject(handler);
                }
                return;
            }
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                if (handler.Key == Guid.Empty)
                {
                    if (handler is InputDataTransferDataObject)
                        context.Project.Bind<SetupDataObject>(dr).InputFiles.Add(handler.GetDataReference());
                    else
                        context.Project.Bind<SetupDataObject>(dr).ReferenceFiles.Add(handler.GetDataReference());
                }
                handler.Key = key;
            }
        }

        /// <summary>
        /// Method to create an actual data transfer handle to the data source
        /// </summary>
        void CreateTransferData(IFullContext context, string type, bool isInput)
        {
            DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(Container, Melmedex.MELMEDEX.Core.Addin.MelmedexMagicKey);
            List<DataContainerReference> list;
            if (SourceContainers.TryGetValue(type, out list))
            {
                DataTransferDataObject handler = null;
                foreach (DataContainerReference dcr in list)
                {
                    handler = null;
                    using(context.ContainerReadLock(Container))
                    {
                        IEnumerable<DataReference> drs = context.Project.GetDataReferencesByType(Container, "DataTransferData");
                        foreach (DataReference dr in drs)
                        {
                            if (context.Project.Bind<DataTransferDataObject>(dr).TransferType == type)
                            {
                                DataTransferDataObject handler2 = context.Project.Bind<DataTransferDataObject>(dr);
                                if (handler2.UpstreamContainer == dcr)
                                {
                                    handler = handler2;
                                    break;
                                }
                            }
                        }
                    }

                    if (handler == null || handler.Duplicated == true)
                    {
                        if (handler == null)
                        {
                            handler = CreateDataTransferObject(context, container, dcr, type);
                        }
                        handler.Duplicated = false;
                        AcquireDataTransfer(context, container, handler);
                    }
                }
            }
        }

        /// <summary>
        /// Delete the data source that is not referenced by Mapdl anymore
        /// </summary>
        void DeleteTransferData(IFullContext context, string type)
        {
            using (((IWriteLockContainer)context).ContainerWriteLock(Container))
            {
                IEnumerable<DataReference> drs = context.Project.GetDataReferencesByType(Container, "DataTransferData");
                foreach (DataReference dr in drs)
                {
                    if (context.Project.Bind<DataTransferDataObject>(dr).TransferType == type)
                    {
                        bool stillExist = false;
                        DataTransferDataObject handler = context.Project.Bind<DataTransferDataObject>(dr);
                        List<DataContainerReference> list;
                        if (SourceContainers.TryGetValue(type, out list))
                        {
                            foreach (DataContainerReference dcr in list)
                            {
                                if (handler.UpstreamContainer == dcr)
                                {
                                    stillExist = true;
                                }
                            }
                        }

                        // data transfer handler that no longer exists
                        if (!stillExist && handler.UpstreamContainer != null)
                        {
                            Dictionary<string, object> dictionary = new Dictionary<string, object>();
                            dictionary.Add("ConnectionKey", handler.Key);
                            using (((IReadLockContainer)context).SuspendContainerLock(Container))
                            {
                                context.InvokeMethodAndWait(handler.Data, "ReleaseDataConnection", new ArgumentDictionary(dictionary));
                            }
                            handler.Deleted = true;
                        }
                    }
                }
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            DataSourcesChangedCommand command = new DataSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            DataSourcesChangedCommand command = new DataSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            DataSourcesChangedCommand command = new DataSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            DataSourcesChangedCommand command = new DataSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            DataSourcesChangedCommand command = new DataSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            DataSourcesChangedCommand command = new DataSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            DataSourcesChangedCommand command = new DataSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            DataSourcesChangedCommand command = new DataSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            DataSourcesChangedCommand command = new DataSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            DataSourcesChangedCommand command = new DataSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataSourcesChangedCommand Create()
        {
            return new DataSourcesChangedCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataSourcesChangedCommand Create(DataContainerReference Container, ProjectSchematic.SourceContainerDictionary SourceContainers)
        {
            DataSourcesChangedCommand command = new DataSourcesChangedCommand();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataSourcesChangedCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataSourcesChangedCommand SetSourceContainers(ProjectSchematic.SourceContainerDictionary new_SourceContainers)
        {
            SourceContainers = new_SourceContainers;
            _arguments_.Add("SourceContainers");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n \r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }

        public DataSourcesChangedCommand()
        {
        }
    }
}
