using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;
//-----------------------------------------------------------------------------
//  Generated file: Do not edit.
//-----------------------------------------------------------------------------
namespace Melmedex.AUTODYN.Commands
{
    [QueryAttribute("GetDataEntityQueryInfo", Namespace="Autodyn")]
    [DataContainerMethodForJournalingAttribute("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Results", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournalingAttribute("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution", "GetDataEntityQueryInfo")]
    public class GetDataEntityQueryInfo : IQuery
    {
        /// <summary>
        /// The owning container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The entity of interest.
        /// </summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// The query to use for accessing the container.
        /// </summary>
        [Parameter]
        public Output<CommandReference> Query;

        /// <summary>
        /// The query arguments to use for accessing the container.
        /// </summary>
        [Parameter]
        public Output<ArgumentDictionary> QueryArguments;

        // The execute method for this query.
        public void Execute(IQueryContext context)
        {
            CommandReference new_Query = null;
            ArgumentDictionary new_QueryArguments = new ArgumentDictionary();
            switch (this.Entity.Type)
            {
                case "AutodynSetup":
                    new_Query = new CommandReference(typeof(GetSolutionQuery));
                    new_QueryArguments.Add("Container", this.Container);
                    break;
                case "AutodynAnalysis":
                    new_Query = new CommandReference(typeof(GetResultsObjectQuery));
                    new_QueryArguments.Add("Container", this.Container);
                    break;
                default:
                    break;
            }

            this.Query.Set(new_Query);
            this.QueryArguments.Set(new_QueryArguments);
        }

        /// <summary>
        /// Enqueues the query on the default query context of a command context.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            var commandResult = context.InvokeAsync(configuration, query);
            commandResult.Wait();
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(progressMonitor, query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            var commandResult = context.InvokeAsync(configuration, query);
            commandResult.Wait();
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(invokeConfiguration, query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
                   
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            
            var commandResult = context.InvokeAsync(invokeConfiguration, query);
            commandResult.Wait();
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync(query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            var commandResult = CurrentContext.AsQueryContext.InvokeAsync(configuration, query);
            commandResult.Wait();
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
                   
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            
            var commandResult = CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
            commandResult.Wait();
        }


        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create()
        {
            var query = new GetDataEntityQueryInfo();
            return query;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create(DataContainerReference Container, DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var query = new GetDataEntityQueryInfo();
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
        public void InvokeAndWait (IQueryContext context)
        {
            var commandResult = context.InvokeAsync(this);
            commandResult.Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync (IQueryContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait (IProgressMonitor progressMonitor, IQueryContext context)
        {
            var commandResult = context.InvokeAsync(progressMonitor, this);
            commandResult.Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync (IProgressMonitor progressMonitor, IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_=false;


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
            if (paramName.Length == 0) { return @"<summary>
 
 </summary>"; }
            if (paramName == "Container") { return (@"The owning container."); }
            if (paramName == "Entity") { return (@"The entity of interest."); }
            if (paramName == "Query") { return (@"The query to use for accessing the container."); }
            if (paramName == "QueryArguments") { return (@"The query arguments to use for accessing the container."); }
            
            return null; 
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get 
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
