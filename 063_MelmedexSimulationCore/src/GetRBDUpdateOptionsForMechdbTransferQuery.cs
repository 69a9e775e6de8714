using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using System.Collections;
using Melmedex.Core.ProgressMonitoring;
using Melviren.Simulation.RemoteItf;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;

namespace Melmedex.Simulation.Core
{
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "GetRBDUpdateOptionsForMechdbTransfer")]
    [Query("GetRBDUpdateOptionsForMechdbTransfer", Exposure = default(ExposureLevel), Namespace = "Mechanical")]
    public class GetRBDUpdateOptionsForMechdbTransferQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string Name;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public GetRBDUpdateOptionsForMechdbTransferQuery()
        {
        }

        public void Execute(IQueryContext context)
        {
            using (IDisposable readLockContainer = context.ContainerReadLock(Container))
            {
                ReadOnlyCollection<DataReference> project = context.Project.GetDataReferencesByType(Container, "RBDUpdateOptionsForMechdbTransfer");
                DataReference entity = project.FirstOrDefault(delegate (DataReference dataReference)
                {
                    return dataReference.Name == Name;
                });
                if (entity == null)
                {
                    throw new ArgumentException(Message.Format("{0} does does not contain the required entity type {1}.", Container.Name, "RBDUpdateOptionsForMechdbTransfer"));
                }
                DataEntity.Set(entity);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container, string Name)
        {
            GetRBDUpdateOptionsForMechdbTransferQuery query = Create(Container, Name);
            context.InvokeAsync(query);
            return query.DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container, string Name)
        {
            GetRBDUpdateOptionsForMechdbTransferQuery query = Create(Container, Name);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return query.DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Name)
        {
            GetRBDUpdateOptionsForMechdbTransferQuery query = Create(Container, Name);
            context.InvokeAsync(progressMonitor, query);
            return query.DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Name)
        {
            GetRBDUpdateOptionsForMechdbTransferQuery query = Create(Container, Name);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return query.DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name)
        {
            GetRBDUpdateOptionsForMechdbTransferQuery query = Create(Container, Name);
            context.InvokeAsync(invokeConfiguration, query);
            return query.DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name)
        {
            GetRBDUpdateOptionsForMechdbTransferQuery query = Create(Container, Name);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return query.DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container, string Name)
        {
            GetRBDUpdateOptionsForMechdbTransferQuery query = Create(Container, Name);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return query.DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container, string Name)
        {
            GetRBDUpdateOptionsForMechdbTransferQuery query = Create(Container, Name);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return query.DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name)
        {
            GetRBDUpdateOptionsForMechdbTransferQuery query = Create(Container, Name);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return query.DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name)
        {
            GetRBDUpdateOptionsForMechdbTransferQuery query = Create(Container, Name);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return query.DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetRBDUpdateOptionsForMechdbTransferQuery Create()
        {
            return new GetRBDUpdateOptionsForMechdbTransferQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetRBDUpdateOptionsForMechdbTransferQuery Create(DataContainerReference Container, string Name)
        {
            GetRBDUpdateOptionsForMechdbTransferQuery query = new GetRBDUpdateOptionsForMechdbTransferQuery();
            query.SetContainer(Container);
            query.SetName(Name);
            query.SetDataEntity(new Output<DataReference>());
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetRBDUpdateOptionsForMechdbTransferQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetRBDUpdateOptionsForMechdbTransferQuery SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetRBDUpdateOptionsForMechdbTransferQuery SetDataEntity(Output<DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return DataEntity;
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
                return "<summary>\r\n Query to return the data reference to the static options for solution to model\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Reference to the owning container.";
            }
            if (paramName == "Name")
            {
                return "The entity of interest.";
            }
            if (paramName == "DataEntity")
            {
                return "A reference to the requested data entity.";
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
