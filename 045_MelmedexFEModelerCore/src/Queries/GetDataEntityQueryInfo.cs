using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.FEModeler.Core.Queries
{
    /// <summary>
    /// Returns the specific Query used to access the given FEModeler Entity
    /// </summary>
    /// <param name="Container">The owning container.</param>
    /// <param name="Entity">The entity of interest.</param>
    /// <param name="Query">The query to use for accessing the container.</param>
    /// <param name="QueryArguments">The query arguments to use for accessing the container.</param>
    [QueryAttribute("GetDataEntityQueryInfo", Namespace = "FEModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Programmable)]
    [DataContainerMethodForJournalingAttribute("Melmedex.FEModeler.Core.Addin:FEMSetup", "GetDataEntityQueryInfo")]
    public class GetDataEntityQueryInfo : IQuery
    {
        [ParameterAttribute]
        public DataContainerReference Container;

        [ParameterAttribute]
        public DataReference Entity;

        [ParameterAttribute]
        public Output<CommandReference> Query;

        [ParameterAttribute]
        public Output<ArgumentDictionary> QueryArguments;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public GetDataEntityQueryInfo()
        {
        }

        public void Execute(IQueryContext context)
        {
            CommandReference query = null;
            ArgumentDictionary arguments = new ArgumentDictionary();
            if (Entity.Type == "FEMSetup") 
            { 
                query = new CommandReference(typeof(GetFEMSetupQuery));
                arguments.Add("Container", Container);
                arguments.Add("Name", Entity.Name);
            }
            else
            {
                if (Entity.Type == "Geometry")
                {
                    query = new CommandReference(typeof(GetGeometryQuery));
                    arguments.Add("Container", Container);
                    arguments.Add("Name", Entity.Name);
                }
                else
                {
                    if (Entity.Type == "FEMMesh")
                    {
                        query = new CommandReference(typeof(GetFEMMeshQuery));
                        arguments.Add("Container", Container);
                        arguments.Add("Name", Entity.Name);
                    }
                    else
                    {
                        if (Entity.Type == "FEMInputMesh" || Entity.Type == "FEMUpstreamInputMesh" || Entity.Type == "FEMUserInputMesh")
                        {
                            query = new CommandReference(typeof(GetFEMInputMeshQuery));
                            arguments.Add("Container", Container);
                            arguments.Add("Name", Entity.Name);
                        }
                        else
                        {
                            if (Entity.Type == "FEMModel")
                            {
                                query = new CommandReference(typeof(GetFEMModelQuery));
                                arguments.Add("Container", Container);
                                arguments.Add("Name", Entity.Name);
                            }
                        }
                    }
                }
            }

            this.Query.Set(query);
            this.QueryArguments.Set(arguments);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return context.InvokeAsync((IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return context.InvokeAsync(progressMonitor, (IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return context.InvokeAsync(invokeConfiguration, (IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync((IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create()
        {
            return new GetDataEntityQueryInfo();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfo query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetEntity(DataReference new_Entity)
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQuery(Output<CommandReference> new_Query)
        {
            Query = new_Query;
            _arguments_.Add("Query");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQueryArguments(Output<ArgumentDictionary> new_QueryArguments)
        {
            QueryArguments = new_QueryArguments;
            _arguments_.Add("QueryArguments");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync((IQuery)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync((IQuery)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
        {
            context.InvokeAsync(progressMonitor, (IQuery)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor, (IQuery)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Returns the specific Query used to access the given FEModeler Entity\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "The owning container.";
            }
            if (paramName == "Entity")
            {
                return "The entity of interest.";
            }
            if (paramName == "Query")
            {
                return "The query to use for accessing the container.";
            }
            if (paramName == "QueryArguments")
            {
                return "The query arguments to use for accessing the container.";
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
