namespace Melmedex.AQWA.Commands
{
    using global::System;
    using global::System.CodeDom.Compiler;
    using global::System.Collections;
    using global::System.Collections.Generic;

    /// <summary>
    /// 
    /// Get the current state of the Setup component
    /// 
    /// </summary>
    [Melmedex.Core.Commands.QueryAttribute("GetSetupState", Namespace = "AQWA", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Secret)]
    public class GetSetupState : Melmedex.Core.Commands.IQuery
    {
        #region Parameters
        /// <summary>
        /// Input parameter (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference) 
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container = null;
    
        /// <summary>
        /// Output parameter (Melmedex.Core.Commands.Output&lt;Melmedex.ProjectSchematic.Queries.ComponentState&gt;) Setup state.
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute(IsOptional = true, IsReturnValue = true)]
        public Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> State;
    
        /// <summary>
        /// Input parameter (System.Collections.Generic.Dictionary&lt;string, object&gt;) 
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute(IsOptional = true)]
        public System.Collections.Generic.Dictionary<string, object> DefaultState = null;
    
        #endregion
    
        #region Implementation of QueryBase
        public void Execute(Melmedex.Core.Commands.IQueryContext context)
        {
            Melmedex.ProjectSchematic.State newState = (Melmedex.ProjectSchematic.State)this.DefaultState["State"];
    
            Melmedex.Core.DataModel.DataReference setupContainer = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetSetupObjectDataReference(context, this.Container);
            if (this.State != null)
            {
                Melmedex.ProjectSchematic.State computedState = Melmedex.AQWA.Commands.HelperClasses.StateHelper.ComputeComponentState(
                    context,
                    setupContainer,
                    newState);
                
                string quickHelpId = CoreAddin.SystemHandler.GetQuickHelpId(this.Container.BaseName, computedState);
                Melmedex.Core.Commands.Output.SetIfNotNull(this.State,
    
                    new Melmedex.ProjectSchematic.Queries.ComponentState(computedState,quickHelpId)
    
                    );
            }
        }
        #endregion
    
        #region Implementation of IQuery
        /// <summary>
        /// Asynchronous synchronous invocation method for GetSetupState
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, 
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
            System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            Melmedex.AQWA.Commands.GetSetupState command = new Melmedex.AQWA.Commands.GetSetupState();
        
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);
            command.SetDefaultState(DefaultState);
            context.InvokeAsync(command);
            return State;
        }
        /// <summary>
        /// Synchronous synchronous invocation method for GetSetupState
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, 
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
            System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            Melmedex.AQWA.Commands.GetSetupState command = new Melmedex.AQWA.Commands.GetSetupState();
        
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);
            command.SetDefaultState(DefaultState);
            context.InvokeAsync(configuration, command).Wait();
            return State.Get();
        }
        /// <summary>
        /// Asynchronous synchronous invocation method for GetSetupState
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, 
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, 
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
            System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            Melmedex.AQWA.Commands.GetSetupState command = new Melmedex.AQWA.Commands.GetSetupState();
        
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);
            command.SetDefaultState(DefaultState);
            context.InvokeAsync(progressMonitor, command);
            return State;
        }
        /// <summary>
        /// Synchronous synchronous invocation method for GetSetupState
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, 
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, 
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
            System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            Melmedex.AQWA.Commands.GetSetupState command = new Melmedex.AQWA.Commands.GetSetupState();
        
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);
            command.SetDefaultState(DefaultState);
            context.InvokeAsync(configuration, command).Wait();
            return State.Get();
        }
        /// <summary>
        /// Asynchronous synchronous invocation method for GetSetupState
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, 
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, 
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
            System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            Melmedex.AQWA.Commands.GetSetupState command = new Melmedex.AQWA.Commands.GetSetupState();
        
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);
            command.SetDefaultState(DefaultState);
            context.InvokeAsync(invokeConfiguration,command);
            return State;
        }
        /// <summary>
        /// Synchronous synchronous invocation method for GetSetupState
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, 
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, 
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
            System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            Melmedex.AQWA.Commands.GetSetupState command = new Melmedex.AQWA.Commands.GetSetupState();
        
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);
            command.SetDefaultState(DefaultState);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return State.Get();
        }
        /// <summary>
        /// Asynchronous synchronous invocation method for GetSetupState
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
            System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            Melmedex.AQWA.Commands.GetSetupState command = new Melmedex.AQWA.Commands.GetSetupState();
        
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);
            command.SetDefaultState(DefaultState);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
            return State;
        }
        /// <summary>
        /// Synchronous synchronous invocation method for GetSetupState
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
            System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            Melmedex.Core.Commands.InvokeConfiguration configuration = new Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            Melmedex.AQWA.Commands.GetSetupState command = new Melmedex.AQWA.Commands.GetSetupState();
        
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);
            command.SetDefaultState(DefaultState);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(configuration, command).Wait();
            return State.Get();
        }
        /// <summary>
        /// Asynchronous synchronous invocation method for GetSetupState
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, 
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
            System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            Melmedex.AQWA.Commands.GetSetupState command = new Melmedex.AQWA.Commands.GetSetupState();
        
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);
            command.SetDefaultState(DefaultState);
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
            return State;
        }
        /// <summary>
        /// Synchronous synchronous invocation method for GetSetupState
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, 
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, 
            System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            Melmedex.AQWA.Commands.GetSetupState command = new Melmedex.AQWA.Commands.GetSetupState();
        
            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);
            command.SetDefaultState(DefaultState);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
            return State.Get();
        }
        /// <summary>
        /// Factory method for GetSetupState()
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.AQWA.Commands.GetSetupState Create()
        {
            return new Melmedex.AQWA.Commands.GetSetupState();
        }
        /// <summary>
        /// Factory method for GetSetupState(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.AQWA.Commands.GetSetupState Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            Melmedex.AQWA.Commands.GetSetupState command = new Melmedex.AQWA.Commands.GetSetupState();
        

            command.SetContainer(Container);
            return command;
        }
        /// <summary>
        /// Factory method for GetSetupState(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.Generic.Dictionary&lt;string, object&gt; DefaultState)
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        static public Melmedex.AQWA.Commands.GetSetupState Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.Generic.Dictionary<string, object> DefaultState)
        {
            Melmedex.AQWA.Commands.GetSetupState command = new Melmedex.AQWA.Commands.GetSetupState();
        

            command.SetContainer(Container);
            var State = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
            command.SetState(State);
            command.SetDefaultState(DefaultState);
            return command;
        }
        /// <summary>
        /// Setter for parameter Container
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSetupState SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        /// <summary>
        /// Setter for parameter State
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSetupState SetState(Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> new_State)
        {
            State = new_State;
            _arguments_.Add("State");
            return this;
        }
        /// <summary>
        /// Setter for parameter DefaultState
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public GetSetupState SetDefaultState(System.Collections.Generic.Dictionary<string, object> new_DefaultState)
        {
            DefaultState = new_DefaultState;
            _arguments_.Add("DefaultState");
            return this;
        }
        /// <summary>
        /// Synchronous invocation method for this instance of GetSetupState.
        /// </summary>
        /// <returns>Melmedex.ProjectSchematic.Queries.ComponentState</returns>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.State == null)
            {
                SetState(new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            }
            context.InvokeAsync(this).Wait();
            return State.Get();
        }
        /// <summary>
        /// Asynchronous invocation method for this instance of GetSetupState.
        /// </summary>
        /// <returns>Melmedex.Core.Commands.Output&lt;Melmedex.ProjectSchematic.Queries.ComponentState&gt;</returns>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.State == null)
            {
                SetState(new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            }
            context.InvokeAsync(this);
            return State;
        }
        /// <summary>
        /// Synchronous invocation method for this instance of GetSetupState.
        /// </summary>
        /// <returns>Melmedex.ProjectSchematic.Queries.ComponentState</returns>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.State == null)
            {
                SetState(new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return State.Get();
        }
        /// <summary>
        /// Asynchronous invocation method for this instance of GetSetupState.
        /// </summary>
        /// <returns>Melmedex.Core.Commands.Output&lt;Melmedex.ProjectSchematic.Queries.ComponentState&gt;</returns>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IQueryContext context)
        {
            if (this.State == null)
            {
                SetState(new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>());
            }
            context.InvokeAsync(progressMonitor,this);
            return State;
        }
        /// <summary>
        /// Property containing the arguments specified in the constructor and by 
        /// the Set..() methods. This property is initialized only if the _IsArgListProcessed_
        /// field is true.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set {_argumentsList_ = new List<string>(value);}
        }
        /// <summary>
        /// This flag specifies if the argument list has been processed.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        /// <summary>
        /// Storage for the list of specified arguments.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        /// <summary>
        /// This method return the documentation for a parameter 
        /// of this class, by its name. If an empty string is passed,
        /// the method returns the documentation for the property
        /// that applies to the whole object (i.e. queries, commands)
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName == "")
                return "" +
"<summary>\r\n" +
" Get the current state of the Setup component\r\n" +
" </summary>" +
"";
            if (paramName == "Container")
                return "";
            if (paramName == "State")
                return "Setup state.";
            if (paramName == "DefaultState")
                return "";
            return null;
        }
        /// <summary>
        /// List of parameters that were specified in the constructor and by calling 
        /// Set..() methods.
        /// </summary>
        [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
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
        #endregion

        #region Generated constructors
            /// <summary>
            /// Default constructor of GetSetupState.
            /// </summary>
            public GetSetupState()
            {
            }

#endregion
    }
}
