namespace Melmedex.CFX.CFDPost.Queries
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.ProgressMonitoring;

    /// <summary>
    /// Deprecated, use GetCFDResults
    /// Returns the Data Entity which contains user settings and properties for the Results container.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer", "GetResultsEntity")]
    [Query("GetResultsEntity", Namespace = "CFDPostAddin", Exposure = ExposureLevel.Internal)]
    public class GetResultsEntityQuery : Melmedex.Core.Commands.IQuery
    {
        /// <summary>
        /// Data Container for a CFD Results component.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The Data Entity containing settings for this component.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        /// <summary>
        /// Executes the Query
        /// </summary>
        /// <param name="context">An IQueryContext that contains execution-relevant information</param>
        public void Execute(IQueryContext context)
        {
            DataEntity.Set(GetCFDResultsQuery.InvokeAndWait(context, Container));
        }

        /// <summary>
        /// Invokes the Query
        /// <para>
        /// The runtime will decide whether to execute the Query in a synchronous
        /// or asynchronous manner. The result of querying <see cref="Melmedex.Core.Commands.IQueryContext.Mode"/>
        /// can be used to determine which execution mode is used.
        /// </para>
        /// </summary>
        /// <param name="context">An IQueryContext that contains execution-relevant information</param>
        /// <param name="Container">Data Container for a CFD Results component.</param>
        /// <returns>The Data Entity containing settings for this component.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetResultsEntityQuery();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(query);
            return output;
        }

        /// <summary>
        /// Invokes the Query and waits for it to complete
        /// <para>
        /// The runtime will decide whether to execute the Query in a synchronous
        /// or asynchronous manner. This method blocks until the Query completes and
        /// outputs are available.
        /// </para>
        /// </summary>
        /// <param name="context">An IQueryContext that contains execution-relevant information</param>
        /// <param name="Container">Data Container for a CFD Results component.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetResultsEntityQuery();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
            return output.Get();
        }

        /// <summary>
        /// Invokes the Query
        /// <para>
        /// The runtime will decide whether to execute the Query in a synchronous
        /// or asynchronous manner. The result of querying <see cref="Melmedex.Core.Commands.IQueryContext.Mode"/>
        /// can be used to determine which execution mode is used.
        /// </para>
        /// </summary>
        /// <param name="context">An IQueryContext that contains execution-relevant information</param>
        /// <param name="progressMonitor">An object that maintains progress state</param>
        /// <param name="Container">Data Container for a CFD Results component.</param>
        /// <returns>The Data Entity containing settings for this component.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = new GetResultsEntityQuery();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(progressMonitor, query);
            return output;
        }

        /// <summary>
        /// Invokes the Query and waits for it to complete
        /// <para>
        /// The runtime will decide whether to execute the Query in a synchronous
        /// or asynchronous manner. This method blocks until the Query completes and
        /// outputs are available.
        /// </para>
        /// </summary>
        /// <param name="context">An IQueryContext that contains execution-relevant information</param>
        /// <param name="progressMonitor">An object that maintains progress state</param>
        /// <param name="Container">Data Container for a CFD Results component.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var query = new GetResultsEntityQuery();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, query).Wait();
            return output.Get();
        }

        /// <summary>
        /// Invokes the Query
        /// <para>
        /// The runtime will decide whether to execute the Query in a synchronous
        /// or asynchronous manner. The result of querying <see cref="Melmedex.Core.Commands.IQueryContext.Mode"/>
        /// can be used to determine which execution mode is used.
        /// </para>
        /// </summary>
        /// <param name="context">An IQueryContext that contains execution-relevant information</param>
        /// <param name="invokeConfiguration">An ExecutionConfiguration object</param>
        /// <param name="Container">Data Container for a CFD Results component.</param>
        /// <returns>The Data Entity containing settings for this component.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetResultsEntityQuery();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            context.InvokeAsync(invokeConfiguration, query);
            return output;
        }

        /// <summary>
        /// Invokes the Query and waits for it to complete
        /// <para>
        /// The runtime will decide whether to execute the Query in a synchronous
        /// or asynchronous manner. This method blocks until the Query completes and
        /// outputs are available.
        /// </para>
        /// </summary>
        /// <param name="context">An IQueryContext that contains execution-relevant information</param>
        /// <param name="invokeConfiguration">An ExecutionConfiguration object</param>
        /// <param name="Container">Data Container for a CFD Results component.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetResultsEntityQuery();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }

        /// <summary>
        /// Invokes the Query using the current execution context
        /// <para>
        /// The runtime will decide whether to execute the Query in a synchronous
        /// or asynchronous manner. The result of querying <see cref="Melmedex.Core.Commands.IQueryContext.Mode"/>
        /// can be used to determine which execution mode is used.
        /// </para>
        /// </summary>
        /// <param name="Container">Data Container for a CFD Results component.</param>
        /// <returns>The Data Entity containing settings for this component.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference Container)
        {
            var query = new GetResultsEntityQuery();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            CurrentContext.AsQueryContext.InvokeAsync(query);
            return output;
        }

        /// <summary>
        /// Invokes the Query using the current execution context and waits for it to complete
        /// <para>
        /// The runtime will decide whether to execute the Query in a synchronous
        /// or asynchronous manner. This method blocks until the Query completes and
        /// outputs are available.
        /// </para>
        /// </summary>
        /// <param name="Container">Data Container for a CFD Results component.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataContainerReference Container)
        {
            var query = new GetResultsEntityQuery();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, query).Wait();
            return output.Get();
        }

        /// <summary>
        /// Invokes the Query using the current execution context
        /// <para>
        /// The runtime will decide whether to execute the Query in a synchronous
        /// or asynchronous manner. The result of querying <see cref="Melmedex.Core.Commands.IQueryContext.Mode"/>
        /// can be used to determine which execution mode is used.
        /// </para>
        /// </summary>
        /// <param name="invokeConfiguration">An ExecutionConfiguration object</param>
        /// <param name="Container">Data Container for a CFD Results component.</param>
        /// <returns>The Data Entity containing settings for this component.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetResultsEntityQuery();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            return output;
        }

        /// <summary>
        /// Invokes the Query using the current execution context and waits for it to complete
        /// <para>
        /// The runtime will decide whether to execute the Query in a synchronous
        /// or asynchronous manner. This method blocks until the Query completes and
        /// outputs are available.
        /// </para>
        /// </summary>
        /// <param name="invokeConfiguration">An ExecutionConfiguration object</param>
        /// <param name="Container">Data Container for a CFD Results component.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var query = new GetResultsEntityQuery();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
            return output.Get();
        }

        /// <summary>
        /// Creates an instance of this Query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetResultsEntityQuery Create()
        {
            return new GetResultsEntityQuery();
        }

        /// <summary>
        /// Creates an instance of this Query and sets parameters based on
        /// the parameters passed into this method
        /// <para>
        /// If this Query has return values, an Output instance is created and
        /// assigned to the appropriate parameter.
        /// </para>
        /// </summary>
        /// <param name="Container">Data Container for a CFD Results component.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetResultsEntityQuery Create(DataContainerReference Container)
        {
            var query = new GetResultsEntityQuery();
            query.SetContainer(Container);
            var output = new Output<DataReference>();
            query.SetDataEntity(output);
            return query;
        }

        /// <summary>
        /// Sets the Container
        /// </summary>
        /// <param name="new_Container">Data Container for a CFD Results component.</param>
        /// <returns>The command instance for which SetContainer was called</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetResultsEntityQuery SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Sets the DataEntity
        /// </summary>
        /// <param name="new_DataEntity">The Data Entity containing settings for this component.</param>
        /// <returns>The command instance for which SetDataEntity was called</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetResultsEntityQuery SetDataEntity(Output<DataReference> new_DataEntity)
        {
            DataEntity = new_DataEntity;
            _arguments_.Add("DataEntity");
            return this;
        }

        /// <summary>
        /// Invokes the Query
        /// <para>
        /// If this Query has output parameters, an Output instance must be supplied. The
        /// Output instance will be wired to the instance the return value references.
        /// </para>
        /// <para>
        /// This method will block until the Query completes and the output is available.
        /// </para>
        /// </summary>
        /// <param name="context">An IQueryContext that contains execution-relevant information</param>
        /// <returns>The Data Entity containing settings for this component.</returns>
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
        /// Invokes the Query
        /// <para>
        /// If this Query has output parameters, an Output instance must be supplied. The
        /// Output instance will be wired to the instance the return value references.
        /// </para>
        /// <para>
        /// The runtime will decide whether to execute the Query in a synchronous or asynchronous
        /// manner.  The result of querying <see cref="Melmedex.Core.Commands.IQuery.CanInvoke"/>
        /// will reflect which execution mode will be used.
        /// </para>
        /// </summary>
        /// <param name="context">An IQueryContext that contains execution-relevant information</param>
        /// <returns>The Data Entity containing settings for this component.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return this.DataEntity;
        }

        /// <summary>
        /// Invokes the Query
        /// <para>
        /// If this Query has output parameters, an Output instance must be supplied. The
        /// Output instance will be wired to the instance the return value references.
        /// </para>
        /// <para>
        /// This method will block until the Query completes and the output is available.
        /// </para>
        /// </summary>
        /// <param name="progressMonitor">An object that maintains progress state</param>
        /// <param name="context">An IQueryContext that contains execution-relevant information</param>
        /// <returns>The Data Entity containing settings for this component.</returns>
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
        /// Invokes the Query
        /// <para>
        /// If this Query has output parameters, an Output instance must be supplied. The
        /// Output instance will be wired to the instance the return value references.
        /// </para>
        /// <para>
        /// The runtime will decide whether to execute the Query in a synchronous or asynchronous
        /// manner.  The result of querying <see cref="Melmedex.Core.Commands.IQuery.CanInvoke"/>
        /// will reflect which execution mode will be used.
        /// </para>
        /// </summary>
        /// <param name="progressMonitor">An object that maintains progress state</param>
        /// <param name="context">An IQueryContext that contains execution-relevant information</param>
        /// <returns>The Data Entity containing settings for this component.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            if (DataEntity == null)
            {
                SetDataEntity(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return this.DataEntity;
        }

        /// <summary>
        /// Specified arguments of the query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        /// <summary>
        /// Specified arguments of the query
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }

        /// <summary>
        /// GetDocumentation method
        /// </summary>
        /// <param name="paramName">Parameter name</param>
        /// <returns>Parameter documentation</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Deprecated, use GetCFDResults\r\n Returns the Data Entity which contains user settings and properties for the Results container.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Data Container for a CFD Results component.";
            }
            if (paramName == "DataEntity")
            {
                return "The Data Entity containing settings for this component.";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_ = null;
    }
}
