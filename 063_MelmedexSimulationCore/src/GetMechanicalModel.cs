using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using ProjectSystem = Melmedex.Core.DataModel.ProjectSystem;
using ProgressMonitoring = Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Simulation.Core
{
    [Query("GetMechanicalModel",
        Exposure = ExposureLevel.Type,
        Namespace = "Mechanical",
        DeprecatedAlias = "GetModelLevelDataObject"
        )]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.Simulation.Core.Addin:SimulationModel", "GetMechanicalModel")]
    public class GetMechanicalModel : IQuery
    {
        [Parameter]
        public ProjectSystem.DataContainerReference Container;

        /// <summary>Reference to the MechanicalModel</summary> 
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
            using (context.ContainerReadLock(Container))
            {
                foreach (DataReference dataRef in context.Project.GetDataReferencesByType(Container, "MechanicalModel"))
                {
                    DataEntity.Set(dataRef);
                    return;
                }
            }
            throw new ArgumentException(Message.Format("{0} does not contain the required entity type {1}.",
                                                       Container.Name,
                                                       "MechanicalModel")); 
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, ProjectSystem.DataContainerReference Container)
        {
            GetMechanicalModel query = new GetMechanicalModel();
            query.SetContainer(Container);
            Output<DataReference> DataEntityTemp = new Output<DataReference>();
            query.SetDataEntity(DataEntityTemp);
            context.InvokeAsync(query);
            return DataEntityTemp;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, ProjectSystem.DataContainerReference Container)
        {
            GetMechanicalModel query = new GetMechanicalModel();
            query.SetContainer(Container);
            Output<DataReference> DataEntityTemp = new Output<DataReference>();
            query.SetDataEntity(DataEntityTemp);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntityTemp.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, ProgressMonitoring.IProgressMonitor progressMonitor, ProjectSystem.DataContainerReference Container)
        {
            GetMechanicalModel query = new GetMechanicalModel();
            query.SetContainer(Container);
            Output<DataReference> DataEntityTemp = new Output<DataReference>();
            query.SetDataEntity(DataEntityTemp);
            context.InvokeAsync(progressMonitor, query);
            return DataEntityTemp;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, ProgressMonitoring.IProgressMonitor progressMonitor, ProjectSystem.DataContainerReference Container)
        {
            GetMechanicalModel query = new GetMechanicalModel();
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
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, ProjectSystem.DataContainerReference Container)
        {
            GetMechanicalModel query = new GetMechanicalModel();
            query.SetContainer(Container);
            Output<DataReference> DataEntityTemp = new Output<DataReference>();
            query.SetDataEntity(DataEntityTemp);
            context.InvokeAsync(invokeConfiguration, query);
            return DataEntityTemp;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, ProjectSystem.DataContainerReference Container)
        {
            GetMechanicalModel query = new GetMechanicalModel();
            query.SetContainer(Container);
            Output<DataReference> DataEntityTemp = new Output<DataReference>();
            query.SetDataEntity(DataEntityTemp);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntityTemp.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(ProjectSystem.DataContainerReference Container)
        {
            return GetMechanicalModel.InvokeAsync(CurrentContext.AsQueryContext, Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(ProjectSystem.DataContainerReference Container)
        {
            return GetMechanicalModel.InvokeAndWait(CurrentContext.AsQueryContext, Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, ProjectSystem.DataContainerReference Container)
        {
            return GetMechanicalModel.InvokeAsync(CurrentContext.AsQueryContext, invokeConfiguration, Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, ProjectSystem.DataContainerReference Container)
        {
            return GetMechanicalModel.InvokeAndWait(CurrentContext.AsQueryContext, invokeConfiguration, Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMechanicalModel Create()
        {
            GetMechanicalModel query = new GetMechanicalModel();
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMechanicalModel Create(ProjectSystem.DataContainerReference Container)
        {
            GetMechanicalModel query = new GetMechanicalModel();
            query.SetContainer(Container);
            Output<DataReference> DataEntityTemp = new Output<DataReference>();
            query.SetDataEntity(DataEntityTemp);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMechanicalModel SetContainer(ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this; 
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMechanicalModel SetDataEntity(Output<DataReference> new_DataEntity)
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
        public DataReference InvokeAndWait(ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
                SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, this).Wait();
            return DataEntity.Get();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
                SetDataEntity(new Output<DataReference>());
            context.InvokeAsync(progressMonitor, this);
            return DataEntity;
        }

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
            if (paramName.Length == 0)
                return @"<summary>
 Query to return the reference to the container's MechanicalModel 
 data entity.
 </summary>";
            else if (paramName == "Container")
                return @"Reference to the owning container.";
            else if (paramName == "DataEntity")
                return @"A reference to the requested MechanicalModel data entity.";
            return null;
        }
    }
}
