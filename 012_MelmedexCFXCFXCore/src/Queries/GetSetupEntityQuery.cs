using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.CFX.CFXCore.Queries
{
    /// <summary>
    /// Deprecated.  Get the CFXSetupProperties Data Entity for the setup container
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", "GetSetupEntity")]
    [Query("GetSetupEntity", Namespace = "CFXCoreAddin", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Deprecated)]
    public class GetSetupEntityQuery : IQuery
    {
        /// <summary>
        /// Data Container for a CFX Setup component.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// The Data Entity containing settings for this component.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IQueryContext context)
        {
            DataEntity.Set(GetCFXSetupPropertiesQuery.InvokeAndWait(context, Container));
        }
        #region Utilities

        /// <summary>
        /// Creates the query with the given arguments and invokes it asynchronously on the given context.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            GetSetupEntityQuery query = new GetSetupEntityQuery();
            query.SetContainer(Container);
            Output<DataReference> output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(query);
            return output;
        }

        /// <summary>
        /// Creates the query with the given arguments, invokes it on the given context and waits for its result.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetSetupEntityQuery query = new GetSetupEntityQuery();
            query.SetContainer(Container);
            Output<DataReference> output = new Output<DataReference>();
            query.SetDataEntity(output);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }

        /// <summary>
        /// Creates the query with the given arguments and invokes it asynchronously on the given context.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetSetupEntityQuery query = new GetSetupEntityQuery();
            query.SetContainer(Container);
            Output<DataReference> output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(progressMonitor, query);
            return output;
        }

        /// <summary>
        /// Creates the query with the given arguments, invokes it on the given context and waits for its result.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            GetSetupEntityQuery query = new GetSetupEntityQuery();
            query.SetContainer(Container);
            Output<DataReference> output = new Output<DataReference>();
            query.SetDataEntity(output);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }

        /// <summary>
        /// Creates the query with the given arguments and invokes it asynchronously on the given context.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetSetupEntityQuery query = new GetSetupEntityQuery();
            query.SetContainer(Container);
            Output<DataReference> output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(invokeConfiguration, query);
            return output;
        }

        /// <summary>
        /// Creates the query with the given arguments, invokes it on the given context and waits for its result.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetSetupEntityQuery query = new GetSetupEntityQuery();
            query.SetContainer(Container);
            Output<DataReference> output = new Output<DataReference>();
            query.SetDataEntity(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }

        /// <summary>
        /// Creates the query with the given arguments and invokes it asynchronously on the current query context.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            GetSetupEntityQuery query = new GetSetupEntityQuery();
            query.SetContainer(Container);
            Output<DataReference> output = new Output<DataReference>();
            query.SetDataEntity(output);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return output;
        }

        /// <summary>
        /// Creates the query with the given arguments, invokes it on the current query context and waits for its result.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            GetSetupEntityQuery query = new GetSetupEntityQuery();
            query.SetContainer(Container);
            Output<DataReference> output = new Output<DataReference>();
            query.SetDataEntity(output);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }

        /// <summary>
        /// Creates the query with the given arguments and invokes it asynchronously on the current query context.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetSetupEntityQuery query = new GetSetupEntityQuery();
            query.SetContainer(Container);
            Output<DataReference> output = new Output<DataReference>();
            query.SetDataEntity(output);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return output;
        }

        /// <summary>
        /// Creates the query with the given arguments, invokes it on the current query context and waits for its result.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            GetSetupEntityQuery query = new GetSetupEntityQuery();
            query.SetContainer(Container);
            Output<DataReference> output = new Output<DataReference>();
            query.SetDataEntity(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }

        /// <summary>
        /// Create a new instance of the query without any context dependency.
        /// </summary>
        /// <returns> New instance of <see cref="GetSetupEntityQuery"/> </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSetupEntityQuery Create()
        {
            return new GetSetupEntityQuery();
        }

        /// <summary>
        /// Create a new parameterized instance of the query without any context dependency,
        /// with all of the commonly used parameters set.
        /// </summary>
        /// <returns> New instance of <see cref="GetSetupEntityQuery"/> </returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetSetupEntityQuery Create(DataContainerReference Container)
        {
            GetSetupEntityQuery query = new GetSetupEntityQuery();
            query.SetContainer(Container);
            Output<DataReference> output = new Output<DataReference>();
            query.SetDataEntity(output);
            return query;
        }

        /// <summary>
        /// Data Container for a CFX Setup component.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSetupEntityQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// The Data Entity containing settings for this component.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSetupEntityQuery SetDataEntity(Output<DataReference> new_DataEntity)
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
                _argumentsList_ = new List<String>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if(paramName.Length == 0) return "<summary>\r\n Deprecated.  Use GetCFXSetupProperties\r\n Returns the Data Entity which contains user settings and properties for the Setup container.\r\n </summary>";
            if(paramName == "Container") return "Data Container for a CFX Setup component.";
            if(paramName == "DataEntity") return "The Data Entity containing settings for this component.";
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<String>();
                }
                return _argumentsList_;
            }
        }
        #endregion Utilities
    }
}
