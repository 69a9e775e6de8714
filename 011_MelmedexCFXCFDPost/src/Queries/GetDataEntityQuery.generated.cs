#region Using

using System;using System.Collections.Generic;using System.Xml;using System.Diagnostics;using Melmedex.Utilities;using Melmedex.Core.Commands;using Melmedex.Core.ProjectSchematic;using Melmedex.Core.DataModel;using Melmedex.Core.DataModel.ProjectSystem;using Melmedex.Core.DataSpecs;using Melmedex.Core.ProgressMonitoring;using Melmedex.Core.DataModel.DataObjects;using ProjectSchematic = Melmedex.Core.ProjectSchematic;

#endregion

namespace Melmedex.CFX.CFDPost.Queries
{
    /// <summary>
    /// A query that produces information for accessing an underlying data container for an entity.
    /// </summary>
    [Melmedex.Core.Commands.Query("GetDataEntityQueryInfo", Namespace="CFDPostAddin")]
    [DataContainerMethodForJournaling("Melmedex.CFX.CFDPost.CFDPostAddin:CFDAnalysisContainer", "GetDataEntityQueryInfo")]
    public class GetDataEntityQueryInfo : Melmedex.Core.Commands.IQuery
    {
        /// <summary>
        /// The owning container.
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        /// <summary>
        /// The entity of interest.
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.DataModel.DataReference Entity;

        /// <summary>
        /// The query to use for accessing the container.
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query;

        /// <summary>
        /// The query arguments to use for accessing the container.
        /// </summary>
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments;

        /// <summary>
        /// Creates an instance of <see cref="GetDataEntityQueryInfo"/> and populates the arguments commonly specified by clients.
        /// Not all arguments may be defined.
        /// </summary>
        /// <returns>
        /// A query command that can be used in the context of an <see cref="Melmedex.Core.Commands.IQueryContext"/>.
        /// </returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create() {
            // No setter runs, so no argument is marked specified, and _SpecifiedArguments_ returns
            // null until a setter is called.
            return new GetDataEntityQueryInfo();
        }
        
        /// <summary>
        /// Creates an instance of <see cref="GetDataEntityQueryInfo"/> and populates arguments with the provided values.
        /// </summary>
        /// <param name="container">The owning container..</param>
        /// <param name="entity">The entity of interest..</param>
        /// <param name="query">The query to use for accessing the container..</param>
        /// <param name="queryArguments">The query arguments to use for accessing the container..</param>
        /// <returns>
        /// A query command that can be used in the context of an <see cref="Melmedex.Core.Commands.IQueryContext"/>.
        /// </returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetDataEntityQueryInfo Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) {
            // Every setter is called, so all four names are marked specified even when a passed
            // value is null.
            GetDataEntityQueryInfo instance = new GetDataEntityQueryInfo();
            instance.SetContainer(Container);
            instance.SetEntity(Entity);
            instance.SetQuery(Query);
            instance.SetQueryArguments(QueryArguments);
            return instance;
        }

        /// <summary>
        /// Fluently sets the value for <see cref="Container" />, returning the command for further use.
        /// </summary>
        /// <param name="new_Container">The owning container.</param>
        /// <returns>This <see cref="GetDataEntityQueryInfo"/> for chaining multiple method calls.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container) {
            Container = new_Container;
            // Marks the argument as specified. The list does not reject duplicates: calling this
            // setter twice records Container twice, while the field keeps only the last value.
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Fluently sets the value for <see cref="Entity" />, returning the command for further use.
        /// </summary>
        /// <param name="new_Entity">The entity of interest.</param>
        /// <returns>This <see cref="GetDataEntityQueryInfo"/> for chaining multiple method calls.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetEntity(Melmedex.Core.DataModel.DataReference new_Entity) {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }

        /// <summary>
        /// Fluently sets the value for <see cref="Query" />, returning the command for further use.
        /// </summary>
        /// <param name="new_Query">The query to use for accessing the container.</param>
        /// <returns>This <see cref="GetDataEntityQueryInfo"/> for chaining multiple method calls.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQuery(Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> new_Query) {
            Query = new_Query;
            _arguments_.Add("Query");
            return this;
        }

        /// <summary>
        /// Fluently sets the value for <see cref="QueryArguments" />, returning the command for further use.
        /// </summary>
        /// <param name="new_QueryArguments">The query arguments to use for accessing the container.</param>
        /// <returns>This <see cref="GetDataEntityQueryInfo"/> for chaining multiple method calls.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetDataEntityQueryInfo SetQueryArguments(Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> new_QueryArguments) {
            QueryArguments = new_QueryArguments;
            _arguments_.Add("QueryArguments");
            return this;
        }

        /// <summary>
        /// A set of arguments required for this command's execution whose values are actually specified for this particular command instance.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ {
            // Returns the backing list itself, not a copy, and bypasses the lazy creation in
            // _arguments_. It is therefore null on an instance where no setter has run and no list
            // was assigned.
            get { return _argumentsList_; }
            // The sequence is copied into a new list, so later changes to the caller's collection
            // are not seen. A null value throws ArgumentNullException from the List constructor.
            set { _argumentsList_ = new global::System.Collections.Generic.List<string>(value); }
        }

        /// <summary>
        /// Generated argument documentation for this query.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            // Names are matched exactly, including case, against the four field names.
            if (paramName == "Container") {
                return "The owning container.";
            }
            if (paramName == "Entity") {
                return "The entity of interest.";
            }
            if (paramName == "Query") {
                return "The query to use for accessing the container.";
            }
            if (paramName == "QueryArguments") {
                return "The query arguments to use for accessing the container.";
            }
            // Any other name, including null or a different casing, yields null.
            return null;
        }

        /// <summary>
        /// Contains command parameter argument names that have specified values (i.e. were set explicitly by a caller).
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ {
            get {
                // Created on first use, so an instance that never records an argument allocates no
                // list.
                if (_argumentsList_ == null) {
                    _argumentsList_ = new List<string>();
                }
                
                return _argumentsList_;
            }
        }
        
        /// <summary>
        /// Flag indicating whether list arguments that were packed into singular arguments are unpacked. If true, then they aren't.
        /// </summary>
        #pragma warning disable 109
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        #pragma warning restore 109

        /// <summary>
        /// Singular field used to specify arguments as a list of names (re: _SpecifiedArguments), to avoid creating a collection object whenever an instance is created.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
                /// <summary>
        /// Invokes this query using the provided context.
        /// </summary>
        /// <param name="context">A query context.</param>
        /// <returns>An asynchronous result that can resolve the associated command.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context) {
            // Passes this instance as it stands. Only arguments already set through the setters,
            // or assigned through _SpecifiedArguments_, are marked specified.
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Invokes this query using the provided context and awaits its completion, raising exceptions if they arise.
        /// </summary>
        /// <param name="context">A query context.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context) {
            // Blocks the calling thread until the query completes. Unlike the static InvokeAndWait
            // overloads, no InvokeConfiguration with WillBeWaitedFor is passed.
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Invokes this query using the provided context.
        /// </summary>
        /// <param name="progressMonitor">An external progress monitor.</param>
        /// <param name="context">A query context.</param>
        /// <returns>An asynchronous result that can resolve the associated command.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context) {
            // The progress monitor is handed to the context alongside the command rather than
            // inside an InvokeConfiguration.
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// Invokes this query using the provided context and awaits its completion, raising exceptions if they arise.
        /// </summary>
        /// <param name="progressMonitor">An external progress monitor.</param>
        /// <param name="context">A query context.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context) {
            // Blocks until completion, passing the monitor directly as in the asynchronous
            // variant.
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Invokes this query with the provided context.
        /// </summary>
        /// <param name="context">A query context.</param>
        /// <returns>An asynchronous result that can resolve the associated command.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) {
            // Each static overload builds a fresh command and calls all four setters, so every
            // argument is marked specified regardless of the values passed.
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            // The command is invoked with the context passed in, not the global one, and without
            // an InvokeConfiguration.
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes this query with the provided context and awaits its completion, raising exceptions if they arise.
        /// </summary>
        /// <param name="context">A query context.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            // WillBeWaitedFor is set because Wait() is called on the result right away.
            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes this query with the global context.
        /// </summary>
        /// <returns>An asynchronous result that can resolve the associated query.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            // Uses whatever query context is current at the moment of the call, not one supplied
            // by the caller.
            return Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes this query with the global context and awaits its completion, raising exceptions if they arise.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            // Blocks until the query completes on the global context. A fresh configuration is
            // built, so no caller settings are carried over.
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes this query with the provided invoke configuration.
        /// </summary>
        /// <param name="invokeConfiguration">Configurations about invoking this query.</param>
        /// <returns>An asynchronous result that can resolve the associated command.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            return Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes this query with the provided invoke configuration and awaits its completion, raising exceptions if they arise.
        /// </summary>
        /// <param name="invokeConfiguration">Configurations about invoking this query.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            // WillBeWaitedFor is written to the result of Clone() rather than directly to the
            // configuration the caller passed in.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes this query with the provided progress monitor context.
        /// </summary>
        /// <param name="context">A query context.</param>
        /// <param name="progressMonitor">An external progress monitor.</param>
        /// <returns>An asynchronous result that can resolve the associated command.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Invokes this query with the provided progress monitor context and awaits its completion, raising exceptions if they arise.
        /// </summary>
        /// <param name="context">A query context.</param>
        /// <param name="progressMonitor">An external progress monitor.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            var invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            // The monitor travels inside the configuration here, because this path calls the
            // configuration overload of InvokeAsync instead of the progress-monitor overload used
            // by the asynchronous variant.
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        /// <summary>
        /// Invokes this query with the provided invoke configuration.
        /// </summary>
        /// <param name="context">A query context.</param>
        /// <param name="invokeConfiguration">Configurations about invoking this query.</param>
        /// <returns>An asynchronous result that can resolve the associated command.</returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes this query with the provided invoke configuration and awaits its completion, raising exceptions if they arise.
        /// </summary>
        /// <param name="context">A query context.</param>
        /// <param name="invokeConfiguration">Configurations about invoking this query.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference Entity, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query, Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments) {
            var command = new GetDataEntityQueryInfo();
            command.SetContainer(Container);
            command.SetEntity(Entity);
            command.SetQuery(Query);
            command.SetQueryArguments(QueryArguments);
            // As in the global-context overload, the flag is set on the Clone() result, not on the
            // caller's argument.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        
        #pragma warning disable 1591
        /// <summary>
        /// Execution of the query, invoked when using the dynamic command completion framework.
        /// </summary>
        public void Execute(Melmedex.Core.Commands.IQueryContext context) {
            // Stays null when no case matches, and that null is what callers receive as the query.
            Melmedex.Core.Commands.CommandReference commandReference = null;
            // Created before the switch so that QueryArguments always receives a dictionary, which
            // is empty when no case matches.
            var queryArguments = new Melmedex.Core.Commands.ArgumentDictionary();
            
            
            
            // Entity must be set before execution, because its Type selects the answering query.
            // Any type other than CFDResults falls through the switch, which leaves Query null and
            // QueryArguments empty rather than raising an error.
            switch (Entity.Type) {
                // This is the entity name written by the rename migration in AddinMigrator;
                // entities still stored under the older name CFDAnalysisImplementation are not
                // matched here.
                case "CFDResults":
                    // The reference is built from the query type, so renaming or moving
                    // GetCFDResultsQuery changes what callers are told to invoke.
                    commandReference = new Melmedex.Core.Commands.CommandReference(typeof(Melmedex.CFX.CFDPost.Queries.GetCFDResultsQuery));
                    // Only Container is placed in the arguments; Entity is not passed on to
                    // GetCFDResultsQuery.
                    queryArguments.Add("Container", Container);
                    break;

                
            }
            
            // Both outputs are written on every path, including the unmatched one. Query and
            // QueryArguments must be non-null Output instances or these calls throw.
            Query.Set(commandReference);
            QueryArguments.Set(queryArguments);
        }
        #pragma warning restore
    }
}
