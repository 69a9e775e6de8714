using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.CFXCore.Queries
{
    //
    // GetCFXSolutionProperties
    //

    [DataContainerMethodForJournalingAttribute("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "GetCFXSolutionProperties")]
    [Query("GetCFXSolutionProperties", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Basic, Namespace = "CFXCoreAddin")]
    public class GetCFXSolutionPropertiesQuery : IQuery

    {
        /// <summary>
        /// Data Container for a CFX Solution component.
        /// </summary>
        [Parameter()]
        public DataContainerReference Container;

        /// <summary>
        /// The Data Entity containing settings for this component.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        /// <summary>
        /// Indicates whether arguments are processed.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        /// <summary>
        /// Execute this query.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                var project = context.Project;
                var list = project.GetDataReferencesByType(Container, "CFXSolutionProperties");
                foreach (var entity in list)
                {
                    DataEntity.Set(entity);
                    return;
                }
            }
            throw new ArgumentException(Core.Locale.Message.Format("{0} does does not contain the required entity type {1}.", Container.Name, "CFXSolutionProperties"));
        }

        /// <summary>
        /// Invoke this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetCFXSolutionPropertiesQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            context.InvokeAsync(query);
            return result;
        }
        /// <summary>
        /// Invoke this query, and wait for the results.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetCFXSolutionPropertiesQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return result.Get();
        }
        /// <summary>
        /// Invoke this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = new GetCFXSolutionPropertiesQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            context.InvokeAsync(progressMonitor, query);
            return result;
        }
        /// <summary>
        /// Invoke this query, and wait for the results.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = new GetCFXSolutionPropertiesQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return result.Get();
        }
        /// <summary>
        /// Invoke this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetCFXSolutionPropertiesQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            context.InvokeAsync(invokeConfiguration, query);
            return result;
        }
        /// <summary>
        /// Invoke this query, and wait for the results.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetCFXSolutionPropertiesQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return result.Get();
        }
        /// <summary>
        /// Invoke this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            var query = new GetCFXSolutionPropertiesQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
            return result;
        }

        /// <summary>
        /// Invoke this query, and wait for the results.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            var query = new GetCFXSolutionPropertiesQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return result.Get();
        }
        /// <summary>
        /// Invoke this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetCFXSolutionPropertiesQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return result;
        }
        /// <summary>
        /// Invoke this query, and wait for the results.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetCFXSolutionPropertiesQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return result.Get();
        }
        /// <summary>
        /// Create this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetCFXSolutionPropertiesQuery Create()
        {
            return new GetCFXSolutionPropertiesQuery();
        }
        /// <summary>
        /// Create this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetCFXSolutionPropertiesQuery Create(DataContainerReference Container)
        {
            var query = new GetCFXSolutionPropertiesQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            return query;
        }

        /// <summary>
        /// Set the value of the Container argument, and return this query to enable chaining.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetCFXSolutionPropertiesQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");

            return this;
        }

        /// <summary>
        /// Set the value of the DataEntity argument, and return this query to enable chaining.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetCFXSolutionPropertiesQuery SetDataEntity(Output<DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");

            return this;
        }


        /// <summary>
        /// Invoke this query synchronously, so that its return values are available when this method returns.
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
        /// Invoke this query.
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
        /// Invoke this query synchronously, so that its return values are available when this method returns.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null) 
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return DataEntity.Get();
        }
        /// <summary>
        /// Invoke this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null) 
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return DataEntity;
        }
    
        /// <summary>
        /// Get the list of specified arguments. The list must be set to the arguments this query is intended to be invoked with.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }
        /// <summary>
        /// Get documentation for the query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Returns the Data Entity which contains user settings and properties for the Solution container.\r\n </summary>";
            }

            if (paramName == "Container")
            {
                return "Data Container for a CFX Solution component.";
            }
            if (paramName == "DataEntity")
            {
                return "The Data Entity containing settings for this component.";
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
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

    }


    //
    // GetSolutionEntity
    //

    [DataContainerMethodForJournalingAttribute("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "GetSolutionEntity")]
    [Query("GetSolutionEntity", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Deprecated, Namespace = "CFXCoreAddin")]
    public class GetSolutionEntityQuery : IQuery
    {
        /// <summary>
        /// Data Container for a CFX Solution component.
        /// </summary>
        [Parameter()]
        public DataContainerReference Container;

        /// <summary>
        /// The Data Entity containing settings for this component.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        /// <summary>
        /// Indicates whether arguments are processed.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        
        /// <summary>
        /// Execute this query.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            DataEntity.Set(GetCFXSolutionPropertiesQuery.InvokeAndWait(context, Container));
        }

        /// <summary>
        /// Invoke this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetSolutionEntityQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            context.InvokeAsync(query);
            return result;
        }
        /// <summary>
        /// Invoke this query, and wait for the results.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetSolutionEntityQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return result.Get();
        }
        /// <summary>
        /// Invoke this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = new GetSolutionEntityQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            context.InvokeAsync(progressMonitor, query);
            return result;
        }
        /// <summary>
        /// Invoke this query, and wait for the results.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = new GetSolutionEntityQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return result.Get();
        }
        /// <summary>
        /// Invoke this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetSolutionEntityQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            context.InvokeAsync(invokeConfiguration, query);
            return result;
        }
        /// <summary>
        /// Invoke this query, and wait for the results.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetSolutionEntityQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return result.Get();
        }
        /// <summary>
        /// Invoke this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            var query = new GetSolutionEntityQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
            return result;
        }

        /// <summary>
        /// Invoke this query, and wait for the results.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            var query = new GetSolutionEntityQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return result.Get();
        }
        /// <summary>
        /// Invoke this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetSolutionEntityQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return result;
        }
        /// <summary>
        /// Invoke this query, and wait for the results.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetSolutionEntityQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return result.Get();
        }
        /// <summary>
        /// Create this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionEntityQuery Create()
        {
            return new GetSolutionEntityQuery();
        }
        /// <summary>
        /// Create this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSolutionEntityQuery Create(DataContainerReference Container)
        {
            var query = new GetSolutionEntityQuery();
            query.SetContainer(Container);
            var result = new Output<DataReference>();
            query.SetDataEntity(result);
            return query;
        }

        /// <summary>
        /// Set the value of the Container argument, and return this query to enable chaining.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionEntityQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");

            return this;
        }

        /// <summary>
        /// Set the value of the DataEntity argument, and return this query to enable chaining.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSolutionEntityQuery SetDataEntity(Output<DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");

            return this;
        }


        /// <summary>
        /// Invoke this query synchronously, so that its return values are available when this method returns.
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
        /// Invoke this query.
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
        /// Invoke this query synchronously, so that its return values are available when this method returns.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null) 
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return DataEntity.Get();
        }
        /// <summary>
        /// Invoke this query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null) 
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return DataEntity;
        }
    
        /// <summary>
        /// Get the list of specified arguments. The list must be set to the arguments this query is intended to be invoked with.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }
        /// <summary>
        /// Get documentation for the query.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Deprecated, use GetCFXSolutionProperties\r\n Returns the Data Entity which contains user settings and properties for the Solution container.\r\n </summary>";
            }

            if (paramName == "Container")
            {
                return "Data Container for a CFX Solution component.";
            }
            if (paramName == "DataEntity")
            {
                return "The Data Entity containing settings for this component.";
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
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

    }
}
