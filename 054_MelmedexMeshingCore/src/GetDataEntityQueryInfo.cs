using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Meshing.Core.Meshing.Core.Meshing.Queries;
using Melmedex.Meshing.Core;

namespace Melmedex.Meshing.Core
{
    /// <summary>
    /// Returns the specific query used to access the given mechanical entity.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.Meshing.Core.Addin:SimulationModel", nameof(GetDataEntityQueryInfo))]
    [Query("GetDataEntityQueryInfo", Namespace = "Meshing")]
    public class GetDataEntityQueryInfo : IQuery
    {
        public void Execute(IQueryContext context)
        {
            if (null == Query)
            {
                Query = new Output<CommandReference>();
            }
            if (null == QueryArguments)
            {
                QueryArguments = new Output<ArgumentDictionary>();
            }
            CommandReference query = null;
            ArgumentDictionary queryArgs = new ArgumentDictionary();
            switch (Entity.Type)
            {
                case "MechanicalSystemType":
                    {
                        query = new CommandReference(typeof(GetMechanicalSystemType));
                        queryArgs.Add("Container", Container);
                        break;
                    }
                case "SimulationGeneratedMesh":
                    {
                        query = new CommandReference(typeof(GetSimulationGeneratedMeshQuery));
                        queryArgs.Add("Container", Container);
                        break;
                    }
                case "MechanicalMeshFile":
                    {
                        query = new CommandReference(typeof(GetMechanicalMeshFile));
                        queryArgs.Add("Container", Container);
                        break;
                    }
                case "MeshingImportOptions":
                    {
                        query = new CommandReference(typeof(GetMeshingImportOptions));
                        queryArgs.Add("Container", Container);
                        queryArgs.Add("Name", Entity.Name);
                        break;
                    }
                case "GeneralMeshAssemblyProperties":
                    {
                        query = new CommandReference(typeof(GetGeneralMeshAssemblyProperties));
                        queryArgs.Add("Container", Container);
                        break;
                    }
                case "MeshProperties":
                    {
                        query = new CommandReference(typeof(GetMeshProperties));
                        queryArgs.Add("Container", Container);
                        break;
                    }
            }
            Query.Set(query);
            QueryArguments.Set(queryArgs);
        }
        /// <param name="Container">The owning container.</param>
        /// <param name="Entity">The entity of interest.</param>
        /// <param name="Query">The query to use for accessing the container.</param>
        /// <param name="QueryArguments">The query arguments to use for accessing the container.</param>
        /// <remarks>
        /// InvokeAsync is used to invoke this query asynchronously.  It is similar to Invoke,
        /// except that it returns an object that can be used to watch the progress and wait
        /// for the query to complete if desired.
        /// </remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync (
            IQueryContext context,
            DataContainerReference Container,
            DataReference Entity,
            Output<CommandReference> Query,
            Output<ArgumentDictionary> QueryArguments)
        {
            var _GetDataEntityQueryInfo_ = new GetDataEntityQueryInfo();
            _GetDataEntityQueryInfo_.SetContainer(Container);
            _GetDataEntityQueryInfo_.SetEntity(Entity);
            _GetDataEntityQueryInfo_.SetQuery(Query);
            _GetDataEntityQueryInfo_.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(_GetDataEntityQueryInfo_);
        }
        /// <param name="Container">The owning container.</param>
        /// <param name="Entity">The entity of interest.</param>
        /// <param name="Query">The query to use for accessing the container.</param>
        /// <param name="QueryArguments">The query arguments to use for accessing the container.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (
            IQueryContext context,
            DataContainerReference Container,
            DataReference Entity,
            Output<CommandReference> Query,
            Output<ArgumentDictionary> QueryArguments)
        {
            var _GetDataEntityQueryInfo_ = new GetDataEntityQueryInfo();
            _GetDataEntityQueryInfo_.SetContainer(Container);
            _GetDataEntityQueryInfo_.SetEntity(Entity);
            _GetDataEntityQueryInfo_.SetQuery(Query);
            _GetDataEntityQueryInfo_.SetQueryArguments(QueryArguments);
            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfig, _GetDataEntityQueryInfo_).Wait();
        }
        /// <param name="Container">The owning container.</param>
        /// <param name="Entity">The entity of interest.</param>
        /// <param name="Query">The query to use for accessing the container.</param>
        /// <param name="QueryArguments">The query arguments to use for accessing the container.</param>
        /// <remarks>
        /// InvokeAsync is used to invoke this query asynchronously.  It is similar to Invoke,
        /// except that it returns an object that can be used to watch the progress and wait
        /// for the query to complete if desired.
        /// </remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync (
            IQueryContext context,
            IProgressMonitor progressMonitor,
            DataContainerReference Container,
            DataReference Entity,
            Output<CommandReference> Query,
            Output<ArgumentDictionary> QueryArguments)
        {
            var _GetDataEntityQueryInfo_ = new GetDataEntityQueryInfo();
            _GetDataEntityQueryInfo_.SetContainer(Container);
            _GetDataEntityQueryInfo_.SetEntity(Entity);
            _GetDataEntityQueryInfo_.SetQuery(Query);
            _GetDataEntityQueryInfo_.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(progressMonitor, _GetDataEntityQueryInfo_);
        }
        /// <param name="Container">The owning container.</param>
        /// <param name="Entity">The entity of interest.</param>
        /// <param name="Query">The query to use for accessing the container.</param>
        /// <param name="QueryArguments">The query arguments to use for accessing the container.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (
            IQueryContext context,
            IProgressMonitor progressMonitor,
            DataContainerReference Container,
            DataReference Entity,
            Output<CommandReference> Query,
            Output<ArgumentDictionary> QueryArguments)
        {
            var _GetDataEntityQueryInfo_ = new GetDataEntityQueryInfo();
            _GetDataEntityQueryInfo_.SetContainer(Container);
            _GetDataEntityQueryInfo_.SetEntity(Entity);
            _GetDataEntityQueryInfo_.SetQuery(Query);
            _GetDataEntityQueryInfo_.SetQueryArguments(QueryArguments);
            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, _GetDataEntityQueryInfo_).Wait();
        }
        /// <param name="Container">The owning container.</param>
        /// <param name="Entity">The entity of interest.</param>
        /// <param name="Query">The query to use for accessing the container.</param>
        /// <param name="QueryArguments">The query arguments to use for accessing the container.</param>
        /// <remarks>
        /// InvokeAsync is used to invoke this query asynchronously.  It is similar to Invoke,
        /// except that it returns an object that can be used to watch the progress and wait
        /// for the query to complete if desired.
        /// </remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync (
            IQueryContext context,
            InvokeConfiguration invokeConfiguration,
            DataContainerReference Container,
            DataReference Entity,
            Output<CommandReference> Query,
            Output<ArgumentDictionary> QueryArguments)
        {
            var _GetDataEntityQueryInfo_ = new GetDataEntityQueryInfo();
            _GetDataEntityQueryInfo_.SetContainer(Container);
            _GetDataEntityQueryInfo_.SetEntity(Entity);
            _GetDataEntityQueryInfo_.SetQuery(Query);
            _GetDataEntityQueryInfo_.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(invokeConfiguration, _GetDataEntityQueryInfo_);
        }
        /// <param name="Container">The owning container.</param>
        /// <param name="Entity">The entity of interest.</param>
        /// <param name="Query">The query to use for accessing the container.</param>
        /// <param name="QueryArguments">The query arguments to use for accessing the container.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (
            IQueryContext context,
            InvokeConfiguration invokeConfiguration,
            DataContainerReference Container,
            DataReference Entity,
            Output<CommandReference> Query,
            Output<ArgumentDictionary> QueryArguments)
        {
            var _GetDataEntityQueryInfo_ = new GetDataEntityQueryInfo();
            _GetDataEntityQueryInfo_.SetContainer(Container);
            _GetDataEntityQueryInfo_.SetEntity(Entity);
            _GetDataEntityQueryInfo_.SetQuery(Query);
            _GetDataEntityQueryInfo_.SetQueryArguments(QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _GetDataEntityQueryInfo_).Wait();
        }
        /// <param name="Container">The owning container.</param>
        /// <param name="Entity">The entity of interest.</param>
        /// <param name="Query">The query to use for accessing the container.</param>
        /// <param name="QueryArguments">The query arguments to use for accessing the container.</param>
        /// <remarks>
        /// InvokeAsync is used to invoke this query asynchronously.  It is similar to Invoke,
        /// except that it returns an object that can be used to watch the progress and wait
        /// for the query to complete if desired.
        /// </remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync (
            DataContainerReference Container,
            DataReference Entity,
            Output<CommandReference> Query,
            Output<ArgumentDictionary> QueryArguments)
        {
            var context = CurrentContext.AsQueryContext;
            var _GetDataEntityQueryInfo_ = new GetDataEntityQueryInfo();
            _GetDataEntityQueryInfo_.SetContainer(Container);
            _GetDataEntityQueryInfo_.SetEntity(Entity);
            _GetDataEntityQueryInfo_.SetQuery(Query);
            _GetDataEntityQueryInfo_.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(_GetDataEntityQueryInfo_);
        }
        /// <param name="Container">The owning container.</param>
        /// <param name="Entity">The entity of interest.</param>
        /// <param name="Query">The query to use for accessing the container.</param>
        /// <param name="QueryArguments">The query arguments to use for accessing the container.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (
            DataContainerReference Container,
            DataReference Entity,
            Output<CommandReference> Query,
            Output<ArgumentDictionary> QueryArguments)
        {
            var _GetDataEntityQueryInfo_ = new GetDataEntityQueryInfo();
            _GetDataEntityQueryInfo_.SetContainer(Container);
            _GetDataEntityQueryInfo_.SetEntity(Entity);
            _GetDataEntityQueryInfo_.SetQuery(Query);
            _GetDataEntityQueryInfo_.SetQueryArguments(QueryArguments);
            var invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfig, _GetDataEntityQueryInfo_).Wait();
        }
        /// <param name="Container">The owning container.</param>
        /// <param name="Entity">The entity of interest.</param>
        /// <param name="Query">The query to use for accessing the container.</param>
        /// <param name="QueryArguments">The query arguments to use for accessing the container.</param>
        /// <remarks>
        /// InvokeAsync is used to invoke this query asynchronously.  It is similar to Invoke,
        /// except that it returns an object that can be used to watch the progress and wait
        /// for the query to complete if desired.
        /// </remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync (
            InvokeConfiguration invokeConfiguration,
            DataContainerReference Container,
            DataReference Entity,
            Output<CommandReference> Query,
            Output<ArgumentDictionary> QueryArguments)
        {
            var context = CurrentContext.AsQueryContext;
            var _GetDataEntityQueryInfo_ = new GetDataEntityQueryInfo();
            _GetDataEntityQueryInfo_.SetContainer(Container);
            _GetDataEntityQueryInfo_.SetEntity(Entity);
            _GetDataEntityQueryInfo_.SetQuery(Query);
            _GetDataEntityQueryInfo_.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(invokeConfiguration, _GetDataEntityQueryInfo_);
        }
        /// <param name="Container">The owning container.</param>
        /// <param name="Entity">The entity of interest.</param>
        /// <param name="Query">The query to use for accessing the container.</param>
        /// <param name="QueryArguments">The query arguments to use for accessing the container.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait (
            InvokeConfiguration invokeConfiguration,
            DataContainerReference Container,
            DataReference Entity,
            Output<CommandReference> Query,
            Output<ArgumentDictionary> QueryArguments)
        {
            var _GetDataEntityQueryInfo_ = new GetDataEntityQueryInfo();
            _GetDataEntityQueryInfo_.SetContainer(Container);
            _GetDataEntityQueryInfo_.SetEntity(Entity);
            _GetDataEntityQueryInfo_.SetQuery(Query);
            _GetDataEntityQueryInfo_.SetQueryArguments(QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, _GetDataEntityQueryInfo_).Wait();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create()
        {
            return new GetDataEntityQueryInfo();
        }
        /// <param name="Container">The owning container.</param>
        /// <param name="Entity">The entity of interest.</param>
        /// <param name="Query">The query to use for accessing the container.</param>
        /// <param name="QueryArguments">The query arguments to use for accessing the container.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var _GetDataEntityQueryInfo_ = new GetDataEntityQueryInfo();
            _GetDataEntityQueryInfo_.SetContainer(Container);
            _GetDataEntityQueryInfo_.SetEntity(Entity);
            _GetDataEntityQueryInfo_.SetQuery(Query);
            _GetDataEntityQueryInfo_.SetQueryArguments(QueryArguments);
            return _GetDataEntityQueryInfo_;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        /// <summary>
        /// The owning container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetEntity(DataReference new_Entity)
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }
        /// <summary>
        /// The entity of interest.
        /// </summary>
        [Parameter]
        public DataReference Entity;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQuery(Output<CommandReference> new_Query)
        {
            Query = new_Query;
            _arguments_.Add("Query");
            return this;
        }
        /// <summary>
        /// The query to use for accessing the container.
        /// </summary>
        [Parameter]
        public Output<CommandReference> Query;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQueryArguments(Output<ArgumentDictionary> new_QueryArguments)
        {
            QueryArguments = new_QueryArguments;
            _arguments_.Add("QueryArguments");
            return this;
        }
        /// <summary>
        /// The query arguments to use for accessing the container.
        /// </summary>
        [Parameter]
        public Output<ArgumentDictionary> QueryArguments;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;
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
        /// <remarks>
        /// For tools only.
        /// </remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        /// <remarks>
        /// InvokeAsync is used to invoke this query asynchronously.  It is similar to Invoke,
        /// except that it returns an object that can be used to watch the progress and wait
        /// for the query to complete if desired.
        /// </remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(this);
        }
        /// <remarks>
        /// For tools only.
        /// </remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        /// <remarks>
        /// InvokeAsync is used to invoke this query asynchronously.  It is similar to Invoke,
        /// except that it returns an object that can be used to watch the progress and wait
        /// for the query to complete if desired.
        /// </remarks>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                case "":
                {
                    return "<summary>\r\n Returns the specific query used to access the given mechanical entity.\r\n </summary>";
                }
                case "Container":
                {
                    return "The owning container.";
                }
                case "Entity":
                {
                    return "The entity of interest.";
                }
                case "Query":
                {
                    return "The query to use for accessing the container.";
                }
                case "QueryArguments":
                {
                    return "The query arguments to use for accessing the container.";
                }
                default:
                {
                    return null;
                }
            }
        }
    }
}
