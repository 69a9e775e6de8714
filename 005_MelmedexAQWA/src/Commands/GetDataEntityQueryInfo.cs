using Melmedex.AQWA.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// Return the specific query used to access the given Parameter entity.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaModel", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSetup", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaResults", "GetDataEntityQueryInfo")]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSolution", "GetDataEntityQueryInfo")]
    [Query("GetDataEntityQueryInfo", Namespace = "AQWA", Exposure = ExposureLevel.Journal)]
    public class GetDataEntityQueryInfo : IQuery
    {
        /// <summary>
        /// The owning container. 
        /// </summary>
        [Parameter]
        public DataContainerReference Container = default(DataContainerReference);

        /// <summary>
        /// The entity of interest. 
        /// </summary>
        [Parameter]
        public Melmedex.Core.DataModel.DataReference Entity = default(Melmedex.Core.DataModel.DataReference);

        /// <summary>
        /// The query to use for accessing the container. 
        /// </summary>
        [Parameter]
        public Output<CommandReference> Query = default(Output<CommandReference>);

        /// <summary>
        /// The query arguments to use for accessing the container. 
        /// </summary>
        [Parameter]
        public Output<ArgumentDictionary> QueryArguments = default(Output<ArgumentDictionary>);

        /// <summary>
        /// Execute the query defined by this class.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            CommandReference queryRef = null;
            ArgumentDictionary args = new ArgumentDictionary();
            switch (Entity.Type)
            {
                case "AqwaModel":
                    {
                        queryRef = new CommandReference(typeof(GetModelQuery));
                        args.Add("Container", Entity.Container);
                        break;

                    }
                case "AqwaSetup":
                    {
                        queryRef = new CommandReference(typeof(GetSetupQuery));
                        args.Add("Container", Entity.Container);
                        break;

                    }
                case "AqwaSolution":
                    {
                        queryRef = new CommandReference(typeof(GetSolutionQuery));
                        args.Add("Container", Entity.Container);
                        break;

                    }
                case "AqwaResults":
                    {
                        queryRef = new CommandReference(typeof(GetResultsQuery));
                        args.Add("Container", Entity.Container);
                        break;

                    }
            }

            Query.Set(queryRef);
            QueryArguments.Set(args);
        }

        #region Invoke Methods
        /// <summary>
        /// Create and invoke the command asynchronously without default options.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The CommandAsyncResult that can be awaited for the results.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Create and invoke the command and wait.
        /// </summary>
        /// <param name="context">The context.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            var configuration = new InvokeConfiguration
            {
                WillBeWaitedFor = true
            };
            context.InvokeAsync(configuration, command).Wait();
        }

        /// <summary>
        /// Create and invoke the command asynchronously, notifying the given progress monitor of any progress.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="progressMonitor">The progress monitor to notify of progress.</param>
        /// <returns>The CommandAsyncResult that can be awaited for the results.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Create and invoke the command and wait, notifying the given progress monitor of any progress.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="progressMonitor">The progress monitor to notify of progress.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            var configuration = new InvokeConfiguration
            {
                WillBeWaitedFor = true,
                ProgressMonitor = progressMonitor
            };
            context.InvokeAsync(configuration, command).Wait();
        }

        /// <summary>
        /// Create and invoke the command asynchronously with the given options.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="invokeConfiguration">The invoke configuration.</param>
        /// <returns>The CommandAsyncResult that can be awaited for the results.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Create and invoke the command and wait with the given options.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="invokeConfiguration">The invoke configuration.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Create and invoke the command asynchronously using the current query context without default options.
        /// </summary>
        /// <returns>The CommandAsyncResult that can be awaited for the results.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync(command);
        }


        /// <summary>
        /// Create and invoke the command using the current query context and wait.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            var configuration = new InvokeConfiguration
            {
                WillBeWaitedFor = true,
            };
            CurrentContext.AsQueryContext.InvokeAsync(configuration, command).Wait();
        }

        /// <summary>
        /// Create and invoke the command using the current query context with the given options.
        /// </summary>
        /// <param name="invokeConfiguration">The invoke configuration.</param>
        /// <returns>The CommandAsyncResult that can be awaited for the results.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            return CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Create and invoke the command using the current query context and wait with the given options.
        /// </summary>
        /// <param name="invokeConfiguration">The invoke configuration.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion

        /// <summary>
        /// Create a default instance of this class.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create()
        {
            return new GetDataEntityQueryInfo();
        }

        /// <summary>
        /// Create a fully specified instance of this class.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create(DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Output<CommandReference> Query, Output<ArgumentDictionary> QueryArguments)
        {
            var query = new GetDataEntityQueryInfo();
            query.SetContainer(Container);
            query.SetEntity(Entity);
            query.SetQuery(Query);
            query.SetQueryArguments(QueryArguments);
            return query;
        }


        /// <summary>
        /// Set the value for the Container argument and return this GetDataEntityQueryInfo instance.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");

            return this;
        }

        /// <summary>
        /// Set the value for the Entity argument and return this GetDataEntityQueryInfo instance.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetEntity(Melmedex.Core.DataModel.DataReference new_Entity)
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");

            return this;
        }

        /// <summary>
        /// Set the value for the Query argument and return this GetDataEntityQueryInfo instance.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQuery(Output<CommandReference> new_Query)
        {
            Query = new_Query;
            _arguments_.Add("Query");

            return this;
        }

        /// <summary>
        /// Set the value for the QueryArguments argument and return this GetDataEntityQueryInfo instance.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQueryArguments(Output<ArgumentDictionary> new_QueryArguments)
        {
            QueryArguments = new_QueryArguments;
            _arguments_.Add("QueryArguments");

            return this;
        }

        /// <summary>
        /// Invoke the command using the given context and wait.
        /// </summary>
        /// <param name="context">The context.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Invoke the command using the given context asynchronously.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The CommandAsyncResult that can be awaited for the results.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Invoke the command using the given context and wait, notifying the given progress monitor of any progress.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor to notify of progress.</param>
        /// <param name="context">The context.</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Invoke the command asynchronously using the given context, notifying the given progress monitor of any progress.
        /// </summary>
        /// <param name="progressMonitor">The progress monitor to notify of progress.</param>
        /// <param name="context">The context.</param>
        /// <returns>The CommandAsyncResult that can be awaited for the results.</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IQueryContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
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
        /// Because _SpecifiedArguments_ is generally set via the object initializer,
        /// we need to track exactly what is being set, so that we can differentiate between
        /// the default constructed constructor case (return all arguments) and the
        /// valued constructed case (return only valued arguments)
        /// </summary>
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
        public bool _IsArgListProcessed_ = false;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Return the specific query used to access the given Parameter entity.\r\n </summary>";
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

    }

}
