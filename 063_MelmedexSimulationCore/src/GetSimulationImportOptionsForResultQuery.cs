using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System.CodeDom.Compiler;
using Melmedex.Core;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Simulation.Core
{
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling(
        "Melmedex.Simulation.Core.Addin:SimulationResults",
        methodNameForJournaling: "GetSimulationImportOptionsForResult")]

    /// <summary>
    /// It returns the Simulation Result Import Options container associated with a 
    /// Simulation Results Container
    /// </summary>
    [Melmedex.Core.Commands.Query(
        "GetSimulationImportOptionsForResult",
        Exposure = ExposureLevel.Public,
      Namespace = "Mechanical")]

    public class GetSimulationImportOptionsForResultQuery : IQuery
    {
        [Melmedex.Core.Commands.Parameter]
        public DataContainerReference Container;
        [Melmedex.Core.Commands.Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(Melmedex.Core.Commands.IQueryContext context)
        {
            using (((Melmedex.Core.Commands.IReadLockContainer)context).ContainerReadLock(Container))
            {
                foreach (DataReference dataEntity in ((Melmedex.Core.IExecutionContext)context).Project
                    .GetDataReferencesByType(Container, "SimulationImportOptionsForResult"))
                {
                    DataEntity.Set(dataEntity);
                    return;
                }
            }
            throw new System.ArgumentException(Melmedex.Core.Locale.Message.Format(
              "{0} does not contain the required entity type {1}.",
              new object[]
              {
          this.Container.Name, (object) "SimulationImportOptionsForResult"
              }));
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, 
            DataContainerReference Container)
        {
            GetSimulationImportOptionsForResultQuery instance = new GetSimulationImportOptionsForResultQuery();
            instance.SetContainer(Container);
            Melmedex.Core.Commands.Output<DataReference> DataEntity = new Melmedex.Core.Commands.Output<DataReference>();
            instance.SetDataEntity(DataEntity);
            context.InvokeAsync((IQuery)instance);
            return DataEntity;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, 
            DataContainerReference Container)
        {
            GetSimulationImportOptionsForResultQuery instance = new GetSimulationImportOptionsForResultQuery();
            instance.SetContainer(Container);
            Melmedex.Core.Commands.Output<DataReference> DataEntity = new Melmedex.Core.Commands.Output<DataReference>();
            instance.SetDataEntity(DataEntity);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (IQuery)instance).Wait();
            return DataEntity.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, 
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetSimulationImportOptionsForResultQuery instance = new GetSimulationImportOptionsForResultQuery();
            instance.SetContainer(Container);
            Melmedex.Core.Commands.Output<DataReference> DataEntity = new Melmedex.Core.Commands.Output<DataReference>();
            instance.SetDataEntity(DataEntity);
            context.InvokeAsync(progressMonitor, (IQuery)instance);
            return DataEntity;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, 
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetSimulationImportOptionsForResultQuery instance = new GetSimulationImportOptionsForResultQuery();
            instance.SetContainer(Container);
            Melmedex.Core.Commands.Output<DataReference> DataEntity = new Melmedex.Core.Commands.Output<DataReference>();
            instance.SetDataEntity(DataEntity);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, (IQuery)instance).Wait();
            return DataEntity.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, 
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetSimulationImportOptionsForResultQuery instance = new GetSimulationImportOptionsForResultQuery();
            instance.SetContainer(Container);
            Melmedex.Core.Commands.Output<DataReference> DataEntity = new Melmedex.Core.Commands.Output<DataReference>();
            instance.SetDataEntity(DataEntity);
            context.InvokeAsync(invokeConfiguration, (IQuery)instance);
            return DataEntity;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, 
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetSimulationImportOptionsForResultQuery instance = new GetSimulationImportOptionsForResultQuery();
            instance.SetContainer(Container);
            Melmedex.Core.Commands.Output<DataReference> DataEntity = new Melmedex.Core.Commands.Output<DataReference>();
            instance.SetDataEntity(DataEntity);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (IQuery)instance).Wait();
            return DataEntity.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            GetSimulationImportOptionsForResultQuery instance = new GetSimulationImportOptionsForResultQuery();
            instance.SetContainer(Container);
            Melmedex.Core.Commands.Output<DataReference> DataEntity = new Melmedex.Core.Commands.Output<DataReference>();
            instance.SetDataEntity(DataEntity);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync((IQuery)instance);
            return DataEntity;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            GetSimulationImportOptionsForResultQuery instance = new GetSimulationImportOptionsForResultQuery();
            instance.SetContainer(Container);
            Melmedex.Core.Commands.Output<DataReference> DataEntity = new Melmedex.Core.Commands.Output<DataReference>();
            instance.SetDataEntity(DataEntity);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)instance).Wait();
            return DataEntity.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.Output<DataReference> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, 
            DataContainerReference Container)
        {
            GetSimulationImportOptionsForResultQuery instance = new GetSimulationImportOptionsForResultQuery();
            instance.SetContainer(Container);
            Melmedex.Core.Commands.Output<DataReference> DataEntity = new Melmedex.Core.Commands.Output<DataReference>();
            instance.SetDataEntity(DataEntity);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)instance);
            return DataEntity;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, 
            DataContainerReference Container)
        {
            GetSimulationImportOptionsForResultQuery instance = new GetSimulationImportOptionsForResultQuery();
            instance.SetContainer(Container);
            Melmedex.Core.Commands.Output<DataReference> DataEntity = new Melmedex.Core.Commands.Output<DataReference>();
            instance.SetDataEntity(DataEntity);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)instance).Wait();
            return DataEntity.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSimulationImportOptionsForResultQuery Create()
        {
            return new GetSimulationImportOptionsForResultQuery();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSimulationImportOptionsForResultQuery Create(DataContainerReference Container)
        {
            GetSimulationImportOptionsForResultQuery instance = new GetSimulationImportOptionsForResultQuery();
            instance.SetContainer(Container);
            Melmedex.Core.Commands.Output<DataReference> DataEntity = new Melmedex.Core.Commands.Output<DataReference>();
            instance.SetDataEntity(DataEntity);
            return instance;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSimulationImportOptionsForResultQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSimulationImportOptionsForResultQuery SetDataEntity(Melmedex.Core.Commands.Output<DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            if (DataEntity == null)
                SetDataEntity(new Melmedex.Core.Commands.Output<DataReference>());
            context.InvokeAsync((IQuery)this).Wait();
            return DataEntity.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            if (DataEntity == null)
                SetDataEntity(new Melmedex.Core.Commands.Output<DataReference>());
            context.InvokeAsync((IQuery)this);
            return DataEntity;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, 
            Melmedex.Core.Commands.IQueryContext context)
        {
            if (DataEntity == null)
                SetDataEntity(new Melmedex.Core.Commands.Output<DataReference>());
            context.InvokeAsync(progressMonitor, (IQuery)this).Wait();
            return DataEntity.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, 
            Melmedex.Core.Commands.IQueryContext context)
        {
            if (DataEntity == null)
                SetDataEntity(new Melmedex.Core.Commands.Output<DataReference>());
            context.InvokeAsync(progressMonitor, (IQuery)this);
            return DataEntity;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new List<string>((IEnumerable<string>)value);
            }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n Query to return the component reference for a given container and \r\n component base name. \r\n </summary>";
            if (paramName == "Container")
                return "Reference to the owning container.";
            if (paramName == "DataEntity")
                return "A reference to the requested data entity.";
            return (string)null;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                    this._argumentsList_ = new List<string>();
                return this._argumentsList_;
            }
        }
    }
}
