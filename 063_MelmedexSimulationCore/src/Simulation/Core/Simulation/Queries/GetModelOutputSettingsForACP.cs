using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core;
using Melmedex.Utilities;
using Melmedex.Core.Locale;

namespace Melmedex.Simulation.Core.Queries
{
    /// <summary>
    /// Get an existing Model Output settings for ACP (Pre)component within the specified container.
    /// </summary>
    [Query("GetModelOutputSettingsForACP", Namespace = "Mechanical")]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.Simulation.Core.Addin:SimulationModel", "GetModelOutputSettingsForACP")]
    public class GetModelOutputSettingsForACP : Melmedex.Core.Commands.IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        /// <summary>Reference to the ModelOutputSettingsForACP</summary> 
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _arguments_ {
            get {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
            }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _argumentsList_;

        public void Execute(IQueryContext context)
        {
            DataReference dataRef;
            using (context.ContainerReadLock(Container))
            {
                dataRef = Utilities.ListOperations.TryFirst(context.Project.GetDataReferencesByType(Container, "ModelOutputSettingsForACP"));
                if (dataRef == null)
                    throw new ArgumentException(Message.Format("{0} does does not contain the required entity type {1}.",
                                                       Container.Name,
                                                       "ModelOutputSettingsForACP"));
                DataEntity.Set(dataRef);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetModelOutputSettingsForACP query = new GetModelOutputSettingsForACP();
            query.SetContainer(Container);
            Output<DataReference> DataEntityTemp = new Output<DataReference>();
            query.SetDataEntity(DataEntityTemp);
            context.InvokeAsync(query);
            return DataEntityTemp;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetModelOutputSettingsForACP query = new GetModelOutputSettingsForACP();
            query.SetContainer(Container);
            Output<DataReference> DataEntityTemp = new Output<DataReference>();
            query.SetDataEntity(DataEntityTemp);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntityTemp.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetModelOutputSettingsForACP query = new GetModelOutputSettingsForACP();
            query.SetContainer(Container);
            Output<DataReference> DataEntityTemp = new Output<DataReference>();
            query.SetDataEntity(DataEntityTemp);
            context.InvokeAsync(progressMonitor, query);
            return DataEntityTemp;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetModelOutputSettingsForACP query = new GetModelOutputSettingsForACP();
            query.SetContainer(Container);
            Output<DataReference> DataEntityTemp = new Output<DataReference>();
            query.SetDataEntity(DataEntityTemp);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntityTemp.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetModelOutputSettingsForACP query = new GetModelOutputSettingsForACP();
            query.SetContainer(Container);
            Output<DataReference> DataEntityTemp = new Output<DataReference>();
            query.SetDataEntity(DataEntityTemp);
            context.InvokeAsync(invokeConfiguration, query);
            return DataEntityTemp;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetModelOutputSettingsForACP query = new GetModelOutputSettingsForACP();
            query.SetContainer(Container);
            Output<DataReference> DataEntityTemp = new Output<DataReference>();
            query.SetDataEntity(DataEntityTemp);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntityTemp.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            return GetModelOutputSettingsForACP.InvokeAsync(Melmedex.Core.Commands.CurrentContext.AsQueryContext, Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            return GetModelOutputSettingsForACP.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            return GetModelOutputSettingsForACP.InvokeAsync(Melmedex.Core.Commands.CurrentContext.AsQueryContext, invokeConfiguration, Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            return GetModelOutputSettingsForACP.InvokeAndWait(Melmedex.Core.Commands.CurrentContext.AsQueryContext, invokeConfiguration, Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetModelOutputSettingsForACP Create()
        {
            GetModelOutputSettingsForACP query = new GetModelOutputSettingsForACP();
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetModelOutputSettingsForACP Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetModelOutputSettingsForACP query = new GetModelOutputSettingsForACP();
            query.SetContainer(Container);
            Output<DataReference> DataEntityTemp = new Output<DataReference>();
            query.SetDataEntity(DataEntityTemp);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetModelOutputSettingsForACP SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetModelOutputSettingsForACP SetDataEntity(Output<DataReference> new_DataEntity)
        {
            this.DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (DataEntity == null)
                SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(this).Wait();
            return DataEntity.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (DataEntity == null)
                SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(this);
            return DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
                SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return DataEntity.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
                SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, this);
            return DataEntity;
        }

        /// <summary>
        /// Holds the specified arguments of this instance as a list.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ {
            get {
                return _argumentsList_;
        }
            set {
                _argumentsList_ = new List<string>(value);
        }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName == "Container")
                return @"Data Container for a Model component.";
            else if (paramName == "DataEntity")
                return @"The Data Entity containing settings for this component.";
            return null;
        }
    }
}
