using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using Melmedex.Core;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.Simulation.Core.Queries
{
    [Query("GetGeneralModelAssemblyProperties", Namespace = "Mechanical")]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "GetGeneralModelAssemblyProperties")]
    public class GetGeneralModelAssemblyProperties : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        /// <summary>
        /// GetGeneralModelAssemblyProperties
        /// </summary>
        public void Execute(IQueryContext context)
        {
            using (((IReadLockContainer)context).ContainerReadLock(Container))
            {
                DataReference dataEntity = ((IExecutionContext)context).Project.GetDataReferencesByType(Container,
                    "GeneralModelAssemblyProperties").TryFirst();
                if (dataEntity == null)
                {
                    throw new ArgumentException(Message.Format("{0} does does not contain the required entity type {1}.",
                        Container.Name, "GeneralModelAssemblyProperties"));
                }
                DataEntity.Set(dataEntity);
            }
        }

        /// <summary>
        /// Creates and asynchronously invokes a GetGeneralModelAssemblyProperties query
        /// </summary>
        /// <returns>GetGeneralModelAssemblyProperties</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetGeneralModelAssemblyProperties();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            context.InvokeAsync(query);
            return DataEntity;
        }

        /// <summary>
        /// Creates and synchronously invokes a GetGeneralModelAssemblyProperties query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetGeneralModelAssemblyProperties();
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
        /// Creates and asynchronously invokes a GetGeneralModelAssemblyProperties query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = new GetGeneralModelAssemblyProperties();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            context.InvokeAsync(progressMonitor, query);
            return DataEntity;
        }

        /// <summary>
        /// Creates and synchronously invokes a GetGeneralModelAssemblyProperties query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = new GetGeneralModelAssemblyProperties();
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
        /// Creates and asynchronously invokes a GetGeneralModelAssemblyProperties query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetGeneralModelAssemblyProperties();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            context.InvokeAsync(invokeConfiguration, query);
            return DataEntity;
        }

        /// <summary>
        /// Creates and synchronously invokes a GetGeneralModelAssemblyProperties query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetGeneralModelAssemblyProperties();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntity.Get();
        }

        /// <summary>
        /// Creates and asynchronously invokes a GetGeneralModelAssemblyProperties query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            var query = new GetGeneralModelAssemblyProperties();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return DataEntity;
        }

        /// <summary>
        /// Creates and synchronously invokes a GetGeneralModelAssemblyProperties query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            var query = new GetGeneralModelAssemblyProperties();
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
        /// Creates and asynchronously invokes a GetGeneralModelAssemblyProperties query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetGeneralModelAssemblyProperties();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return DataEntity;
        }

        /// <summary>
        /// Creates and synchronously invokes a GetGeneralModelAssemblyProperties query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetGeneralModelAssemblyProperties();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return DataEntity.Get();
        }

        /// <summary>
        /// Creates a new GetGeneralModelAssemblyProperties query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetGeneralModelAssemblyProperties Create()
        {
            return new GetGeneralModelAssemblyProperties();
        }

        /// <summary>
        /// Creates a new GetGeneralModelAssemblyProperties query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetGeneralModelAssemblyProperties Create(DataContainerReference Container)
        {
            var query = new GetGeneralModelAssemblyProperties();
            query.SetContainer(Container);
            Output<DataReference> DataEntity = new Output<DataReference>();
            query.SetDataEntity(DataEntity);
            return query;
        }

        /// <summary>
        /// Sets the Container parameter to the query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetGeneralModelAssemblyProperties SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Sets the DataEntity parameter to the query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetGeneralModelAssemblyProperties SetDataEntity(Output<DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }

        /// <summary>
        /// Invokes a GetGeneralModelAssemblyProperties query and returns DataEntity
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
        /// Asynchronously invokes a GetGeneralModelAssemblyProperties query and returns DataEntity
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
        /// Invokes a GetGeneralModelAssemblyProperties query and returns DataEntity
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
        /// Asynchronously invokes a GetGeneralModelAssemblyProperties query and returns DataEntity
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
