using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.CFX.CFXCore.Queries
{
    [Query("GetDataEntityQueryInfo", Namespace = "CFXCoreAddin")]
    [DataContainerMethodForJournalingAttribute("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSetupContainer", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournalingAttribute("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", "GetDataEntityQueryInfo")]
    public class GetDataEntityQueryInfo: IQuery
    {
        [Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        [Parameter]
        public Melmedex.Core.DataModel.DataReference Entity;

        [Parameter]
        public Output<CommandReference> Query;

        [Parameter]
        public Output<ArgumentDictionary> QueryArguments;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute( IQueryContext context )
        {
            CommandReference Query_local = null;
            ArgumentDictionary QueryArguments_local = new ArgumentDictionary();
            switch ( Entity.Type )
            {
                case "CFXSetupProperties":
                    {
                        Query_local = new CommandReference(typeof(GetCFXSetupPropertiesQuery));
                        break;
                    }
                case "CFXSolutionProperties":
                    {
                        Query_local = new CommandReference(typeof(GetCFXSolutionPropertiesQuery));
                        break;
                    }
                case "ComponentSettingsForRsmDpUpdate":
                    {
                        Query_local = new CommandReference(typeof(GetComponentSettingsForRsmDpUpdateQuery));
                        break;
                    }
                case "ExpertProperties":
                    {
                        Query_local = new CommandReference(typeof(GetExpertPropertiesQuery));
                        break;
                    }
                case "ComponentSolveSettingsForAddin":
                    {
                        Query_local = new CommandReference(typeof(GetSolutionSettingsQuery));
                        break;
                    }    
                case "HiddenPollingComponentSolveSettings":
                    {
                        Query_local = new CommandReference(typeof(GetSolutionSettingsQuery));
                        break;
                    }
            }
            QueryArguments_local.Add("Container",Container);
            Query.Set(Query_local);
            QueryArguments.Set(QueryArguments_local);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( IQueryContext context, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments )
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return context.InvokeAsync((IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( IQueryContext context, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments )
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments )
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return context.InvokeAsync(progressMonitor, (IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments )
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments )
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return context.InvokeAsync(invokeConfiguration, (IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments )
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments )
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync((IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments )
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(configuration, (IQuery)query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( InvokeConfiguration invokeConfiguration, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments )
        {
            GetDataEntityQueryInfo query = Create(Container, Entity, Query, QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, (IQuery)query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( InvokeConfiguration invokeConfiguration, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments )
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
        public static GetDataEntityQueryInfo Create( DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments )
        {
            GetDataEntityQueryInfo query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetContainer( DataContainerReference new_Container )
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetEntity( Melmedex.Core.DataModel.DataReference new_Entity )
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQuery( Output<CommandReference> new_Query )
        {
            Query = new_Query;
            _arguments_.Add("Query");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQueryArguments( Output<ArgumentDictionary> new_QueryArguments )
        {
            QueryArguments = new_QueryArguments;
            _arguments_.Add("QueryArguments");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait( IQueryContext context )
        {
            context.InvokeAsync((IQuery)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync( IQueryContext context )
        {
            return context.InvokeAsync((IQuery)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait( IProgressMonitor progressMonitor, IQueryContext context )
        {
            context.InvokeAsync(progressMonitor, (IQuery)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync( IProgressMonitor progressMonitor, IQueryContext context )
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
        public static string _GetDocumentation_( string paramName )
        {
            switch ( paramName )
            {
                case "Container":
                    return "The owning container.";
                case "Entity":
                    return "The entity of interest.";
                case "Query":
                    return "The query to use for accessing the container.";
                case "QueryArguments":
                    return "The query arguments to use for accessing the container.";
                default:
                    return null;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if ( _argumentsList_ == null )
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
