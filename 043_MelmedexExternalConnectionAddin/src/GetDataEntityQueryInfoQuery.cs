using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using System;
using System.Collections.Generic;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    ///  For the ExternalConnection container, return the query information to journal corresponding 
    ///  to the provided entity.
    ///  </summary>
    [Melmedex.Core.Commands.QueryAttribute("GetDataEntityQueryInfo")]
    [DataContainerMethodForJournaling("Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer", "GetDataEntityQueryInfo")]
    public class GetDataEntityQueryInfoQuery : Melmedex.Core.Commands.IQuery
    {
        #region Fields
        ///<summary>
        /// The owning container.
        ///</summary>
        [Melmedex.Core.Commands.ParameterAttribute]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        ///<summary>
        /// The entity for which to search
        ///</summary>
        [Melmedex.Core.Commands.ParameterAttribute]
        public Melmedex.Core.DataModel.DataReference Entity;

        ///<summary>
        /// Query used in journal
        ///</summary>
        [Melmedex.Core.Commands.ParameterAttribute]
        public Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query;

        ///<summary>
        /// Arguments used in journal
        ///</summary>
        [Melmedex.Core.Commands.ParameterAttribute]
        public Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments;
        #endregion

        #region Queries
        #region Methods
        public void Execute(Melmedex.Core.Commands.IQueryContext context)
        {
            Melmedex.Core.Commands.CommandReference commandReference = null;
            Melmedex.Core.Commands.ArgumentDictionary queryArgs =	new Melmedex.Core.Commands.ArgumentDictionary();
            if (Entity.Type == Constants.ExternalConnectionRefType)
            {
                // This just queries all ExternalConnection
                commandReference = new Melmedex.Core.Commands.CommandReference(typeof(GetExternalConnectionPropertiesEntityQuery));
                queryArgs.Add("Container", Container);
            }
            Query.Set(commandReference);
            QueryArguments.Set(queryArgs);
        }
        #endregion
        #endregion

        #region Factory Methods
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfoQuery query = new GetDataEntityQueryInfoQuery();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(query);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfoQuery query = new GetDataEntityQueryInfoQuery();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, query).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfoQuery query = new GetDataEntityQueryInfoQuery();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(progressMonitor, query);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfoQuery query	=new GetDataEntityQueryInfoQuery();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, query).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfoQuery query = new GetDataEntityQueryInfoQuery();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(invokeConfiguration, query);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfoQuery query = new GetDataEntityQueryInfoQuery();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, query).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfoQuery query = new GetDataEntityQueryInfoQuery();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(query);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfoQuery query = new GetDataEntityQueryInfoQuery();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            Melmedex.Core.Commands.InvokeConfiguration config = new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(config, query).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfoQuery query = new GetDataEntityQueryInfoQuery();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfoQuery query = new GetDataEntityQueryInfoQuery();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfoQuery Create()
        {
            return new GetDataEntityQueryInfoQuery();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfoQuery Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments)
        {
            GetDataEntityQueryInfoQuery query = new GetDataEntityQueryInfoQuery();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return query;
        }
        #endregion

        #region Setters
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfoQuery SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfoQuery SetEntity(Melmedex.Core.DataModel.DataReference new_Entity)
        {
            this.Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfoQuery SetQuery(Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> new_Query)
        {
            this.Query = new_Query;
            _arguments_.Add("Query");
            return this;
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfoQuery SetQueryArguments(Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> new_QueryArguments)
        {
            this.QueryArguments = new_QueryArguments;
            _arguments_.Add("QueryArguments");
            return this;
        }
        #endregion

        #region Invokers
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(this);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion

        #region Invoke Arguments
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n For the ExternalConnection container, return the query information to journal corresponding \r\n to the provided entity.\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "The owning container.";
            }
            if (paramName == "Entity")
            {
                return "The entity for which to search";
            }
            if (paramName == "Query")
            {
                return "Query used in journal";
            }
            if (paramName == "QueryArguments")
            {
                return "Arguments used in journal";
            }
            return null;
        }
        #endregion
    }
}
