using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.DesignModeler.Core.Queries;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary>
    /// Executes the Project Schematic Update on a Geometry Container
    /// </summary>
    //the following attribute indicates that this command can be journaled
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Update")]
    [Command(NameInApi = "UpdateGeometry", Exposure = ExposureLevel.Protected, Namespace = "DesignModeler")]
    public class UpdateGeometry : ICommand
    {
        /// <summary>
        /// The container for the DesignModeler geometry
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// List of downstream containers scheduled for update
        /// </summary>
        [Parameter(IsOptional=true)]
        public ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers;

        /// <summary>
        /// Registered Repository files
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public ReadOnlyCollection<DataReference> RepositoryFilesToRefresh;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            DataReference geomDataRef = Addin.GetDataReferenceFromContainer(context, Container, "Geometry");

            GeometryDataObject geomDataObj = context.Project.Bind<GeometryDataObject>(geomDataRef);
            bool isSpaceClaimUI = geomDataObj.IsSpaceClaimGeometry;
            StaticHelpers.DataModelHelper.SetProperty(context, geomDataRef, Constants.Property.IsGeomCellUpdating, true);

            using (UpdateGeometryCommandDisposer updateGeomDispsr = new UpdateGeometryCommandDisposer(context, geomDataRef))
            {
                bool isRunning = StaticHelpers.DataModelHelper.GetProperty<bool>(context, geomDataRef, Constants.Property.IsRunning);

                // Note: The following scenario cannot happen under Simulation and Meshing clients, but can happen with an
                // attached Geometry component:
                // _DesignModeler was open
                // _SpaceClaim began an async update, this updated the GeomDP1 (to be current), and DM updated the mesh on disk 
                // Before the SpaceClaim update completes DM updates.
                // To avoid getting the wrong design point into the mesh file, DM must restore from the file before its own update. 

                bool dmWasOpen = isRunning;
                RefreshGeometry refreshGeom = new RefreshGeometry();
                refreshGeom.Container = Container;
                refreshGeom.RepositoryFilesToRefresh = RepositoryFilesToRefresh;
                if (!dmWasOpen)
                {
                    refreshGeom.LeaveDMOpenIfLaunched();
                }
                refreshGeom.Execute(context);

                isRunning = StaticHelpers.DataModelHelper.GetProperty<bool>(context, geomDataRef, Constants.Property.IsRunning);
                Output<string> geometryFileOut = new Output<string>();
                GetGeometryFileInvoker.InvokeAndWait(context, Container, geometryFileOut);

                var transferDataContainers = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, 
                    Container, Constants.Common.DataReferenceTypes.TransferData);

                GenerateInvoker.InvokeAndWait(context, Container);

                bool noTransfer = false;
                foreach (var transferDataContainer in transferDataContainers)
                {
                    if (transferDataContainer.Name != "Geometry") 
                    {
                        DataReference transferData = null;
                        bool currentTransfers = true;
                        transferData = StaticHelpers.DataModelHelper.GetProperty<DataReference>(context, transferDataContainer, Constants.Property.Data);
                        if (transferData != null)
                        {
                            currentTransfers = StaticHelpers.DataModelHelper.GetProperty<bool>(context, transferData, Constants.Property.IsDataUpToDate);
                        }
                        if (!currentTransfers)
                        {
                            noTransfer = true;
                            break;
                        }                           
                    }
                }

                if (noTransfer)
                {
                    //check if the geometry is closed.
                    isRunning = StaticHelpers.DataModelHelper.GetProperty<bool>(context, geomDataRef, Constants.Property.IsRunning);
                    if (!isRunning)
                    {
                        EditGeometry.InvokeAndWait(context, Container, false, isSpaceClaimUI, "");
                        geomDataObj.GeometryEditor.SetGeometryCellRefreshing(true);
                    }
                    Addin.UpdateTransferData(context, Container);
                }


                if (RemainingDownstreamContainers != null)
                {
                    int count = 0;
                    foreach (DataContainerReference dsc in RemainingDownstreamContainers)
                    {
                        string type = context.Project.GetContainerType(dsc);
                        if (type == "Melmedex.Simulation.Core.Addin:SimulationModel" ||
                            type == "Melmedex.Meshing.Core.Addin:SimulationModel")
                        {
                            var sourcesMap = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, dsc);
                            foreach (var sourceMap in sourcesMap)
                            {
                                foreach (var container in sourceMap.Value)
                                {
                                    if (container.Equals(Container))
                                    {
                                        ++count;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (count > 0)
                    {
                        if (StaticHelpers.DataModelHelper.GetProperty<bool>(context, geomDataRef, Constants.Property.IsDMRunningInBatchMode))
                        {
                            updateGeomDispsr.LeaveEditorOpenOnExit();
                        }
                    }
                    StaticHelpers.DataModelHelper.SetProperty(context, geomDataRef, Constants.Property.NumDownstreamContainersRemainingForUpdate, count);
                }
            }

            string fp = StaticHelpers.DataModelHelper.GetProperty<string>(context, geomDataRef, Constants.Property.GeometryFilePath);
            if (Addin.GetDPUpdateMgr().IsOptimized && Addin.IsDesignPointFile(context, fp))
            {
                Addin.saveModel(context, geomDataRef, geomDataObj.GeometryFilePath, false);
            }

            if (DesignModelerGeomDataStatusQuery.InvokeAndWait(context, Container).State == Melmedex.ProjectSchematic.State.UpToDate)
            {
                Addin.SetState(context, geomDataRef, Melmedex.ProjectSchematic.State.Unknown, Melmedex.Core.DataSpecs.PropertySpec.ObjectState);
            }
            else
            { 
                Addin.GeometryEditorSignalUpdated(context, Container, true); 
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            UpdateGeometry command = Create(Container, RemainingDownstreamContainers, RepositoryFilesToRefresh);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            UpdateGeometry command = Create(Container, RemainingDownstreamContainers, RepositoryFilesToRefresh);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            UpdateGeometry command = Create(Container, RemainingDownstreamContainers, RepositoryFilesToRefresh);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            UpdateGeometry command = Create(Container, RemainingDownstreamContainers, RepositoryFilesToRefresh);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            UpdateGeometry command = Create(Container, RemainingDownstreamContainers, RepositoryFilesToRefresh);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            UpdateGeometry command = Create(Container, RemainingDownstreamContainers, RepositoryFilesToRefresh);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            UpdateGeometry command = Create(Container, RemainingDownstreamContainers, RepositoryFilesToRefresh);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            UpdateGeometry command = Create(Container, RemainingDownstreamContainers, RepositoryFilesToRefresh);
            InvokeConfiguration config = new InvokeConfiguration();
            config.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(config, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            UpdateGeometry command = Create(Container, RemainingDownstreamContainers, RepositoryFilesToRefresh);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            UpdateGeometry command = Create(Container, RemainingDownstreamContainers, RepositoryFilesToRefresh);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateGeometry Create()
        {
            return new UpdateGeometry();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateGeometry Create(DataContainerReference Container)
        {
            UpdateGeometry command = new UpdateGeometry();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static UpdateGeometry Create(DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh)
        {
            UpdateGeometry command = new UpdateGeometry();
            command.SetContainer(Container);
            command.SetRemainingDownstreamContainers(RemainingDownstreamContainers);
            command.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateGeometry SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateGeometry SetRemainingDownstreamContainers(ReadOnlyCollection<DataContainerReference> new_RemainingDownstreamContainers)
        {
            RemainingDownstreamContainers = new_RemainingDownstreamContainers;
            _arguments_.Add("RemainingDownstreamContainers");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public UpdateGeometry SetRepositoryFilesToRefresh(ReadOnlyCollection<DataReference> new_RepositoryFilesToRefresh)
        {
            RepositoryFilesToRefresh = new_RepositoryFilesToRefresh;
            _arguments_.Add("RepositoryFilesToRefresh");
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
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Executes the Project Schematic Update on a Geometry Container\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "The container for the DesignModeler geometry";
            }
            if (paramName == "RemainingDownstreamContainers")
            {
                return "List of downstream containers scheduled for update";
            }
            if (paramName == "RepositoryFilesToRefresh")
            {
                return "Registered Repository files";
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
    }
}
