using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Query to return the data reference to the modal options for solution to model
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "GetModalUpdateOptionsForCdbTransfer")]
    [Query("GetModalUpdateOptionsForCdbTransfer", Exposure = ExposureLevel.Hidden, Namespace = "Mechanical")]
    public class GetModalUpdateOptionsForCdbTransferQuery : IQuery
    {
        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// The entity of interest.
        /// </summary>
        [Parameter]
        public string Name;
        /// <summary>
        /// A reference to the requested data entity.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                ReadOnlyCollection<DataReference> entities = context.Project.GetDataReferencesByType(Container, "ModalUpdateOptionsForCdbTransfer");
                DataReference entity = entities.FirstOrDefault(dataReference => dataReference.Name == Name);
                if (entity == null)
                {
                    throw new ArgumentException(Message.Format("{0} does does not contain the required entity type {1}.", Container.Name, "ModalUpdateOptionsForCdbTransfer"));
                }
                DataEntity.Set(entity);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container, string Name)
        {
            Output<DataReference> result = new Output<DataReference>();
            GetModalUpdateOptionsForCdbTransferQuery query = new GetModalUpdateOptionsForCdbTransferQuery();
            query.SetContainer(Container);
            query.SetName(Name);
            query.SetDataEntity(result);
            context.InvokeAsync((IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container, string Name)
        {
            Output<DataReference> result = new Output<DataReference>();
            GetModalUpdateOptionsForCdbTransferQuery query = new GetModalUpdateOptionsForCdbTransferQuery();
            query.SetContainer(Container);
            query.SetName(Name);
            query.SetDataEntity(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Name)
        {
            Output<DataReference> result = new Output<DataReference>();
            GetModalUpdateOptionsForCdbTransferQuery query = new GetModalUpdateOptionsForCdbTransferQuery();
            query.SetContainer(Container);
            query.SetName(Name);
            query.SetDataEntity(result);
            context.InvokeAsync(progressMonitor, (IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string Name)
        {
            Output<DataReference> result = new Output<DataReference>();
            GetModalUpdateOptionsForCdbTransferQuery query = new GetModalUpdateOptionsForCdbTransferQuery();
            query.SetContainer(Container);
            query.SetName(Name);
            query.SetDataEntity(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name)
        {
            Output<DataReference> result = new Output<DataReference>();
            GetModalUpdateOptionsForCdbTransferQuery query = new GetModalUpdateOptionsForCdbTransferQuery();
            query.SetContainer(Container);
            query.SetName(Name);
            query.SetDataEntity(result);
            context.InvokeAsync(invokeConfiguration, (IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name)
        {
            Output<DataReference> result = new Output<DataReference>();
            GetModalUpdateOptionsForCdbTransferQuery query = new GetModalUpdateOptionsForCdbTransferQuery();
            query.SetContainer(Container);
            query.SetName(Name);
            query.SetDataEntity(result);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container, string Name)
        {
            Output<DataReference> result = new Output<DataReference>();
            GetModalUpdateOptionsForCdbTransferQuery query = new GetModalUpdateOptionsForCdbTransferQuery();
            query.SetContainer(Container);
            query.SetName(Name);
            query.SetDataEntity(result);
            CurrentContext.AsQueryContext.InvokeAsync((IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container, string Name)
        {
            Output<DataReference> result = new Output<DataReference>();
            GetModalUpdateOptionsForCdbTransferQuery query = new GetModalUpdateOptionsForCdbTransferQuery();
            query.SetContainer(Container);
            query.SetName(Name);
            query.SetDataEntity(result);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name)
        {
            Output<DataReference> result = new Output<DataReference>();
            GetModalUpdateOptionsForCdbTransferQuery query = new GetModalUpdateOptionsForCdbTransferQuery();
            query.SetContainer(Container);
            query.SetName(Name);
            query.SetDataEntity(result);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)query);
            return result;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string Name)
        {
            Output<DataReference> result = new Output<DataReference>();
            GetModalUpdateOptionsForCdbTransferQuery query = new GetModalUpdateOptionsForCdbTransferQuery();
            query.SetContainer(Container);
            query.SetName(Name);
            query.SetDataEntity(result);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, (IQuery)query).Wait();
            return result.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetModalUpdateOptionsForCdbTransferQuery Create()
        {
            return new GetModalUpdateOptionsForCdbTransferQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetModalUpdateOptionsForCdbTransferQuery Create(DataContainerReference Container, string Name)
        {
            GetModalUpdateOptionsForCdbTransferQuery query = new GetModalUpdateOptionsForCdbTransferQuery();
            query.SetContainer(Container);
            query.SetName(Name);
            query.SetDataEntity(new Output<DataReference>());
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetModalUpdateOptionsForCdbTransferQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetModalUpdateOptionsForCdbTransferQuery SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetModalUpdateOptionsForCdbTransferQuery SetDataEntity(Output<DataReference> new_DataEntity)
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
            context.InvokeAsync((IQuery)this).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync((IQuery)this);
            return DataEntity;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, (IQuery)this).Wait();
            return DataEntity.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, (IQuery)this);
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
                return "<summary>\r\n Query to return the data reference to the modal options for solution to model\r\n </summary>";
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
