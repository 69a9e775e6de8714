/*
 * Answers an obsolete query for the intermediate result-files output controls of a coupling setup
 * container. It does this by running the GetIntermediateRestartDataOutputControls query on the
 * same container and passing that query's data reference through as its own return value. Callers
 * either build an instance with Create and the fluent setters, or use the static InvokeAsync and
 * InvokeAndWait overloads. Each static overload creates an instance, sets Container, attaches a
 * fresh Output holder, and submits the instance to an explicit query context or to
 * CurrentContext.AsQueryContext. Async forms return the holder as soon as the query is submitted.
 * Waiting forms block on the returned task and unwrap the holder with Get, and each setter records
 * its parameter name in a lazily created list that _SpecifiedArguments_ exposes.
 */
namespace Melmedex.MultiphysicsCoupling.Core.Queries
{


    /// <summary>
    /// Obsolete GetIntermediateResultFilesOutputControls
    /// </summary>
    [global::Melmedex.Core.Commands.QueryAttribute("GetResultFilesOutputControlsObsolete", Namespace="MultiphysicsCoupling", Exposure=global::Melmedex.Core.DataSpecs.ExposureLevel.Obsolete)]
    [global::Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.MultiphysicsCoupling.Core.Addin:Setup", "GetIntermediateResultFilesOutputControls")]
    public class GetIntermediateResultFilesOutputControls : global::Melmedex.Core.Commands.IQuery
    {

        /// <summary>
        /// System coupling setup container.
        /// </summary>
        [global::Melmedex.Core.Commands.ParameterAttribute()]
        public global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        /// <summary>
        /// Data reference of the intermediate result files output controls in the container.
        /// </summary>
        [global::Melmedex.Core.Commands.ParameterAttribute(IsReturnValue=true)]
        public global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> IntermediateResultFilesOutputControls;

        /// <summary>
        /// Implementation of the query.
        /// </summary>
        /// <param name="context">
        /// Context of the query when it is invoked.
        /// </param>
        public void Execute(global::Melmedex.Core.Commands.IQueryContext context)
        {
            // Runs the restart-data query synchronously on the context this query was given, with
            // the same Container, then hands that query's DataReference and this query's output
            // holder to Output.SetIfNotNull. The result is therefore whatever the other query
            // produces, and this query adds no lookup of its own. Container is read as it stands,
            // so an instance whose Container was never set passes null along.
            global::Melmedex.Core.Commands.Output.SetIfNotNull(IntermediateResultFilesOutputControls, global::Melmedex.MultiphysicsCoupling.Core.Queries.GetIntermediateRestartDataOutputControls.InvokeAndWait(context, Container));
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            // Every static overload builds its own new instance, so these helpers never reuse or
            // change a command object the caller already holds.
            GetIntermediateResultFilesOutputControls instance = new GetIntermediateResultFilesOutputControls();
            instance.SetContainer(Container);
            // A new holder is made for each call, so two calls never share a result slot; Execute
            // writes into this holder when the query runs.
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> holder_ = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            instance.SetIntermediateResultFilesOutputControls(holder_);
            // The task returned by InvokeAsync is not kept, so the caller gets only the holder,
            // which is filled once Execute has run.
            context.InvokeAsync(instance);
            return (holder_);
        }

        /// <summary>
        /// Invokes the command and waits for its completion.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait (global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetIntermediateResultFilesOutputControls instance = new GetIntermediateResultFilesOutputControls();
            instance.SetContainer(Container);
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> holder_ = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            instance.SetIntermediateResultFilesOutputControls(holder_);
            // The configuration is marked WillBeWaitedFor and Wait() blocks until the query
            // finishes, so the Get on the next line reads a value Execute has already written.
            context.InvokeAsync(new global::Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor=true }, instance).Wait();
            // Unwraps the holder to hand back the bare DataReference rather than the Output
            // wrapper the async forms return.
            return (holder_.Get());
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetIntermediateResultFilesOutputControls instance = new GetIntermediateResultFilesOutputControls();
            instance.SetContainer(Container);
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> holder_ = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            instance.SetIntermediateResultFilesOutputControls(holder_);
            // Same flow as the context-only async overload, with the progress monitor passed to
            // the context next to the instance.
            context.InvokeAsync(progressMonitor, instance);
            return (holder_);
        }

        /// <summary>
        /// Invokes the command and waits for its completion.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait (global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetIntermediateResultFilesOutputControls instance = new GetIntermediateResultFilesOutputControls();
            instance.SetContainer(Container);
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> holder_ = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            instance.SetIntermediateResultFilesOutputControls(holder_);
            // Here the progress monitor travels inside a new InvokeConfiguration together with
            // WillBeWaitedFor, instead of through the two-argument InvokeAsync, so both settings
            // reach the context in a single configuration object.
            context.InvokeAsync(new global::Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor=true, ProgressMonitor=progressMonitor }, instance).Wait();
            return (holder_.Get());
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetIntermediateResultFilesOutputControls instance = new GetIntermediateResultFilesOutputControls();
            instance.SetContainer(Container);
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> holder_ = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            instance.SetIntermediateResultFilesOutputControls(holder_);
            // The caller's configuration is passed through untouched; whatever WillBeWaitedFor
            // value it carries is kept for this non-waiting call.
            context.InvokeAsync(invokeConfiguration, instance);
            return (holder_);
        }

        /// <summary>
        /// Invokes the command and waits for its completion.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait (global::Melmedex.Core.Commands.IQueryContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetIntermediateResultFilesOutputControls instance = new GetIntermediateResultFilesOutputControls();
            instance.SetContainer(Container);
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> holder_ = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            instance.SetIntermediateResultFilesOutputControls(holder_);
            // WillBeWaitedFor is assigned on the object Clone returns, so this method never writes
            // to the configuration instance the caller passed in.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, instance).Wait();
            return (holder_.Get());
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetIntermediateResultFilesOutputControls instance = new GetIntermediateResultFilesOutputControls();
            instance.SetContainer(Container);
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> holder_ = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            instance.SetIntermediateResultFilesOutputControls(holder_);
            // With no context argument, submission goes to CurrentContext.AsQueryContext, so these
            // overloads depend on whatever that property yields at call time.
            global::Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(instance);
            return (holder_);
        }

        /// <summary>
        /// Invokes the command and waits for its completion.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait (global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetIntermediateResultFilesOutputControls instance = new GetIntermediateResultFilesOutputControls();
            instance.SetContainer(Container);
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> holder_ = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            instance.SetIntermediateResultFilesOutputControls(holder_);
            // Waiting counterpart of the overload above: same ambient context, plus
            // WillBeWaitedFor and a blocking Wait before Get.
            global::Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(new global::Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor=true }, instance).Wait();
            return (holder_.Get());
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetIntermediateResultFilesOutputControls instance = new GetIntermediateResultFilesOutputControls();
            instance.SetContainer(Container);
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> holder_ = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            instance.SetIntermediateResultFilesOutputControls(holder_);
            // Ambient-context version of the configuration overload; the caller's configuration is
            // passed on unchanged.
            global::Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance);
            return (holder_);
        }

        /// <summary>
        /// Invokes the command and waits for its completion.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.DataModel.DataReference InvokeAndWait (global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetIntermediateResultFilesOutputControls instance = new GetIntermediateResultFilesOutputControls();
            instance.SetContainer(Container);
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> holder_ = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            instance.SetIntermediateResultFilesOutputControls(holder_);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            // As in the context-taking variant, the flag goes on the clone and the ambient context
            // receives that clone.
            global::Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, instance).Wait();
            return (holder_.Get());
        }

        /// <summary>
        /// Create a new instance of the command
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetIntermediateResultFilesOutputControls Create() 
        {
            // Returns a blank instance with neither Container nor the output holder set and
            // nothing recorded in the argument list. The instance invoke methods add a holder if
            // it is missing, but Container must be supplied through SetContainer for Execute to
            // pass anything but null.
            GetIntermediateResultFilesOutputControls command = new GetIntermediateResultFilesOutputControls();
            return command;
        }

        /// <summary>
        /// Create a new instance of the command with all the required constructor parameters provided.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static GetIntermediateResultFilesOutputControls Create(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            GetIntermediateResultFilesOutputControls command = new GetIntermediateResultFilesOutputControls();
            command.SetContainer(Container);
            // Attaching a holder here leaves both parameter names recorded in the argument list,
            // the same state the static invoke helpers produce.
            global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> IntermediateResultFilesOutputControlsOutputHolder_ = new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>();
            command.SetIntermediateResultFilesOutputControls(IntermediateResultFilesOutputControlsOutputHolder_);
            return command;
        }

        /// <summary>
        /// Set the value of Container argument.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetIntermediateResultFilesOutputControls SetContainer(global::Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            // Appends the name on every call; calling SetContainer twice records "Container"
            // twice, because List<string>.Add keeps duplicates.
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Set the value of IntermediateResultFilesOutputControls argument.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public GetIntermediateResultFilesOutputControls SetIntermediateResultFilesOutputControls(global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> new_IntermediateResultFilesOutputControls)
        {
            IntermediateResultFilesOutputControls = new_IntermediateResultFilesOutputControls;
            // Like SetContainer, this records the output's name each time it runs, so replacing
            // the holder adds a second entry.
            _arguments_.Add("IntermediateResultFilesOutputControls");
            return this;
        }

        /// <summary>
        /// Invokes the command and waits for its completion.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.Commands.IQueryContext context)
        {
            // Creates a holder if none is attached, for example after the parameterless Create, so
            // the Get after Wait has an object to read. Going through the setter also records the
            // output's name.
            if (IntermediateResultFilesOutputControls == null) { SetIntermediateResultFilesOutputControls (new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>()); }
            // Uses the plain InvokeAsync(this) without a WillBeWaitedFor configuration, unlike the
            // static waiting helpers, then blocks on the task.
            context.InvokeAsync(this).Wait();
            return IntermediateResultFilesOutputControls.Get();
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.Commands.IQueryContext context)
        {
            if (IntermediateResultFilesOutputControls == null) { SetIntermediateResultFilesOutputControls (new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>()); }
            context.InvokeAsync(this);
            // No task is returned, only the holder that Execute writes into, so the value is
            // available once the submitted query has run.
            return IntermediateResultFilesOutputControls;
        }
        /// <summary>
        /// Invokes the command and waits for its completion.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.DataModel.DataReference InvokeAndWait(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IQueryContext context)
        {
            // The progress monitor comes first and the context second here, the reverse of the
            // static overloads' order. The holder fallback matches the other instance methods.
            if (IntermediateResultFilesOutputControls == null) { SetIntermediateResultFilesOutputControls (new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>()); }
            context.InvokeAsync(progressMonitor, this).Wait();
            return IntermediateResultFilesOutputControls.Get();
        }

        /// <summary>
        /// Invokes the command.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference> InvokeAsync(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IQueryContext context)
        {
            // Async counterpart with the same monitor-then-context parameter order; the holder is
            // returned straight after submission.
            if (IntermediateResultFilesOutputControls == null) { SetIntermediateResultFilesOutputControls (new global::Melmedex.Core.Commands.Output<global::Melmedex.Core.DataModel.DataReference>()); }
            context.InvokeAsync(progressMonitor, this);
            return IntermediateResultFilesOutputControls;
        }
        /// <summary>
        /// Sets/Gets list of arguments that have been set by user
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get 
            { 
                // Returns null if no setter has run and nothing was assigned, because the backing
                // list is created only on demand by _arguments_.
                return _argumentsList_;
            }
            set
            {
                // Copies the given sequence into a new list, so later changes to the caller's
                // collection do not show up here. A null value makes the List constructor throw
                // ArgumentNullException.
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
        
        // Following code is used to discover the parameter documentation and specified arguments
        
        /// <summary>
        /// Provides documentation for this command.
        /// </summary>
        /// <param name="paramName">
        /// Param Name for which documentation is needed.
        /// </param>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            // An empty name asks for the class summary. Because the check reads Length, paramName
            // must not be null. For example, "" yields the summary text and "Container" yields the
            // parameter text.
            if (paramName.Length == 0) { return "<summary>\r\n Obsolete GetIntermediateResultFilesOutputControls\r\n </summary>"; }
            if (paramName == "Container") { return "System coupling setup container."; }
            if (paramName == "IntermediateResultFilesOutputControls") { return "Data reference of the intermediate result files output controls in the container."; }
            // Any other name, including one that differs only in case, gets null, since string ==
            // compares ordinally and exactly.
            return null;
        }
        /// <summary>
        /// Gets the list of specified arguments, creating it on first use.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                // Lazy creation lets each setter append without any prior initialisation. Once
                // created, the same list object backs _SpecifiedArguments_ until its setter
                // replaces it.
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }

            [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public bool _IsArgListProcessed_ = false;

            /// <summary>
            /// Backing store for the recorded argument names. It stays null until the first setter
            /// call or an assignment to _SpecifiedArguments_.
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            private System.Collections.Generic.List<string> _argumentsList_ = null;

    }
}
