using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using Melmedex.Core;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Simulation.Core.Queries
{
    [Query("GetMeshConversionOptions", Namespace = "Mechanical")]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "GetMeshConversionOptions")]
    public class GetMeshConversionOptions : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        /// <summary>
        /// GetMeshConversionOptions
        /// </summary>
        public void Execute(IQueryContext context)
        {
            using (((IReadLockContainer)context).ContainerReadLock(Container))
            {
                DataReference dataEntity = ((IExecutionContext)context).Project.GetDataReferencesByType(Container,
                    "MeshConversionOptionsEntity").TryFirst();
                if (dataEntity == null)
                {
                    throw new ArgumentException(Message.Format("{0} does does not contain the required entity type {1}.",
                        Container.Name, "MeshConversionOptionsEntity"));
                }
                DataEntity.Set(dataEntity);
            }
        }

        /// <summary>
        /// Creates and asynchronously invokes a GetMeshConversionOptions query
        /// </summary>
        /// <returns>GetMeshConversionOptions</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetMeshConversionOptions();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            context.InvokeAsync(query);
            return DataEntity;
        }

        /// <summary>
        /// Creates and synchronously invokes a GetMeshConversionOptions query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetMeshConversionOptions();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            InvokeConfiguration configuration = new InvokeConfiguration();
            {
                configuration.WillBeWaitedFor = true;
            }
            context.InvokeAsync(configuration, query).Wait();
            return DataEntity.Get();
        }

        /// <summary>
        /// Creates and asynchronously invokes a GetMeshConversionOptions query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = new GetMeshConversionOptions();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            context.InvokeAsync(progressMonitor, query);
            return DataEntity;
        }

        /// <summary>
        /// Creates and synchronously invokes a GetMeshConversionOptions query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = new GetMeshConversionOptions();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            InvokeConfiguration configuration = new InvokeConfiguration();
            {
                configuration.WillBeWaitedFor = true;
                configuration.ProgressMonitor = progressMonitor;
            }
            context.InvokeAsync(configuration, query).Wait();
            return DataEntity.Get();
        }

        /// <summary>
        /// Creates and asynchronously invokes a GetMeshConversionOptions query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetMeshConversionOptions();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            context.InvokeAsync(invokeConfiguration, query);
            return DataEntity;
        }

        /// <summary>
        /// Creates and synchronously invokes a GetMeshConversionOptions query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetMeshConversionOptions();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntity.Get();
        }

        /// <summary>
        /// Creates and asynchronously invokes a GetMeshConversionOptions query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            var query = new GetMeshConversionOptions();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return DataEntity;
        }

        /// <summary>
        /// Creates and synchronously invokes a GetMeshConversionOptions query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            var query = new GetMeshConversionOptions();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            InvokeConfiguration configuration = new InvokeConfiguration();
            {
                configuration.WillBeWaitedFor = true;
            }
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return DataEntity.Get();
        }

        /// <summary>
        /// Creates and asynchronously invokes a GetMeshConversionOptions query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetMeshConversionOptions();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return DataEntity;
        }

        /// <summary>
        /// Creates and synchronously invokes a GetMeshConversionOptions query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetMeshConversionOptions();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntity.Get();
        }

        /// <summary>
        /// Creates a new GetMeshConversionOptions query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMeshConversionOptions Create()
        {
            return new GetMeshConversionOptions();
        }

        /// <summary>
        /// Creates a new GetMeshConversionOptions query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetMeshConversionOptions Create(DataContainerReference Container)
        {
            var query = new GetMeshConversionOptions();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            return query;
        }

        /// <summary>
        /// Sets the Container parameter to the query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMeshConversionOptions SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Sets the DataEntity parameter to the query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetMeshConversionOptions SetDataEntity(Output<DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }

        /// <summary>
        /// Invokes a GetMeshConversionOptions query and returns DataEntity
        /// </summary>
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

        /// <summary>
        /// Asynchronously invokes a GetMeshConversionOptions query and returns DataEntity
        /// </summary>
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

        /// <summary>
        /// Invokes a GetMeshConversionOptions query and returns DataEntity
        /// </summary>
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

        /// <summary>
        /// Asynchronously invokes a GetMeshConversionOptions query and returns DataEntity
        /// </summary>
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

        /// <summary>
        /// Returns or sets the specified arguments.
        /// </summary>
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

        /// <summary>
        /// Get documentation for query parameters
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                case "Container":
                    {
                        return "Data Container for a Model component.";
                    }
                case "DataEntity":
                    {
                        return "The Data Entity containing settings for this component.";
                    }
            }
            return null;
        }

        /// <summary>
        /// Returns or sets a value indicating if the arguments list has been processed.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        /// <summary>
        /// Holds a list of names of parameters that have been passed to the query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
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
