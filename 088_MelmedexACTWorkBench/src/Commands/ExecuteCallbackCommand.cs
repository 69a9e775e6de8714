/*
 * Runs a caller-supplied delegate as a command. The delegate arrives as an object, which Execute
 * casts to System.Action and calls inside a sub-context of the executing context. That sub-context
 * has automatic transactions enabled, is passed to CurrentContext.Use for the duration of the
 * call, and wraps the call in a ProjectDebuggerHelper scope. Once the sub-context exists, it is
 * set back to normal mode and disposed even if the action throws. The static InvokeAsync and
 * InvokeAndWait overloads, Create and SetAction build the instance and route it to a supplied or
 * current context, and the waiting forms block until Execute completes.
 */
namespace Melmedex.ACT.WorkBench.Commands
{
    /// <summary>
    /// The attribute registers the command as ExecuteCallback in the ACT namespace with Hidden
    /// exposure.
    /// </summary>
    [global::Melmedex.Core.Commands.CommandAttribute("ExecuteCallback", Namespace = "ACT", Exposure = global::Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public  class ExecuteCallbackCommand : global::Melmedex.Core.Commands.ICommand
    {
  
        /// <summary>
        /// Typed as object so it can be carried as a command parameter, but Execute requires a
        /// System.Action. Any other type fails with InvalidCastException before a sub-context is
        /// created.
        /// </summary>
        [global::Melmedex.Core.Commands.ParameterAttribute]
        public object Action;        
        /// <summary>
        /// Holds the recorded parameter names and stays null until SetAction runs or
        /// _SpecifiedArguments_ is assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        global::System.Collections.Generic.List<string> _argumentsList_;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;        


        /// <seealso cref="global::Melmedex.Core.Commands.ICommand.Execute(global::Melmedex.Core.Commands.IFullContext)" />
        public void Execute(global::Melmedex.Core.Commands.IFullContext context)
        {
            // The cast happens first, outside every using block, so a value of the wrong type
            // aborts before any sub-context exists. A null Action passes the cast and only fails
            // when it is invoked, after the sub-context is set up.
            System.Action doAction = (System.Action)this.Action;
            // CreateSubContext's result is converted with as, so a result that is not a
            // CommandContext becomes null and the next line throws NullReferenceException. The
            // using disposes the sub-context after the finally block below has run.
            using (global::Melmedex.Core.Commands.CommandContext subContext = context.CreateSubContext() as global::Melmedex.Core.Commands.CommandContext)
            {
                // This is enabled before the try, so if the call itself throws, SetToNormalMode is
                // skipped, but the using still disposes the sub-context.
                subContext.EnableAutomaticTransaction();

                try
                {
                    // The scope returned by CurrentContext.Use lasts exactly as long as the
                    // action. Helpers that route through CurrentContext.AsCommandContext, such as
                    // the parameterless static overloads, are called from inside it.
                    using (global::Melmedex.Core.Commands.CurrentContext.Use(subContext))
                    {
                        // The helper is created after the Use scope opens and disposed before that
                        // scope closes, so its lifetime sits entirely inside it.
                        using (new global::Melmedex.ACT.WorkBench.Project.ProjectDebuggerHelper())
                        {
                            // Any exception from the action passes through both using blocks and
                            // the finally block, then propagates out of Execute.
                            doAction();
                        }
                    }
                }
                finally
                {
                    // Runs whether the action returns or throws, and before the sub-context's
                    // Dispose, so the mode is reset on the same object that is about to be
                    // released.
                    subContext.SetToNormalMode();
                }
            }  
        }
        /// <param name="context">The context.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, object Action)
        {
            // Each overload builds a new command and records "Action" once through SetAction
            // before handing it on.
            ExecuteCallbackCommand command = new ExecuteCallbackCommand();
            command.SetAction(Action);
            return context.InvokeAsync(command); 
        }
        /// <param name="context">The context.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, object Action)
        {
            ExecuteCallbackCommand command = new ExecuteCallbackCommand();
            command.SetAction(Action);
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            // A fresh configuration carries only WillBeWaitedFor, and Wait blocks the caller until
            // Execute has run the action.
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }
        /// <param name="context">The context.</param>
        /// <param name="progressMonitor">The progress monitor.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, object Action)
        {
            ExecuteCallbackCommand command = new ExecuteCallbackCommand();
            command.SetAction(Action);
            return context.InvokeAsync(progressMonitor, command);
        }
        /// <param name="context">The context.</param>
        /// <param name="progressMonitor">The progress monitor.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, object Action)
        {
            ExecuteCallbackCommand command = new ExecuteCallbackCommand();
            command.SetAction(Action);
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            // The progress monitor is placed in the configuration here, because that configuration
            // is also needed to carry WillBeWaitedFor.
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }
        /// <param name="context">The context.</param>
        /// <param name="invokeConfiguration">The callback configuration.</param>        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, object Action)
        {
            ExecuteCallbackCommand command = new ExecuteCallbackCommand();
            command.SetAction(Action);
            return context.InvokeAsync(invokeConfiguration, command);
        }
        /// <param name="context">The context.</param>
        /// <param name="invokeConfiguration">The callback configuration.</param>         
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, object Action)
        {
            ExecuteCallbackCommand command = new ExecuteCallbackCommand();
            command.SetAction(Action);
            // The flag is set on the object Clone returns, which is what gets passed on. A null
            // invokeConfiguration throws NullReferenceException here.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <summary>
        /// This method is called to execute the command in the current context
        /// asynchronously.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(object Action)
        {
            ExecuteCallbackCommand command = new ExecuteCallbackCommand();
            command.SetAction(Action);
            // The command goes to whatever CurrentContext.AsCommandContext yields at call time,
            // which inside a running callback is under the sub-context scope set up by Execute.
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command); 
        }
        /// <summary>
        /// This method is called to execute the command in the current context
        /// and wait the finish of the command execution.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(object Action)
        {
            ExecuteCallbackCommand command = new ExecuteCallbackCommand();
            command.SetAction(Action);
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }
        /// <param name="invokeConfiguration">The callback configuration.</param>  
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, object Action)
        {
            ExecuteCallbackCommand command = new ExecuteCallbackCommand();
            command.SetAction(Action);
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        /// <param name="invokeConfiguration">The callback configuration.</param>          
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, object Action)
        {
            ExecuteCallbackCommand command = new ExecuteCallbackCommand();
            command.SetAction(Action);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ExecuteCallbackCommand Create()
        {
            // Returns an instance with Action unset, so Execute would later call a null delegate
            // unless SetAction runs first.
            return new ExecuteCallbackCommand();
        }
         
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ExecuteCallbackCommand Create(object Action)
        {
            ExecuteCallbackCommand command = new ExecuteCallbackCommand();
            command.SetAction(Action);
            return command;
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public ExecuteCallbackCommand SetAction(object new_Action)
        {
            // Stores the reference as given, with no type check, so a value that is not an Action
            // is only rejected when Execute casts it. Each call appends "Action" to the recorded
            // list again.
            this.Action = new_Action;
            this._arguments_.Add("Action");
            return this;
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            // No configuration is passed, so unlike the static waiting overloads WillBeWaitedFor
            // is not set before Wait blocks.
            context.InvokeAsync(this).Wait();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IProtectedContext context)
        {
            // The progress monitor comes first and the context second, the reverse of the static
            // overloads.
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, global::Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public global::System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                // Returns the live backing list, or null when SetAction has never run.
                return this._argumentsList_;
            }
            set
            {
                // Copies the sequence into a new list; a null value makes the List constructor
                // throw ArgumentNullException.
                this._argumentsList_ = new global::System.Collections.Generic.List<string>(value);
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private global::System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                // Creates the list on first use so that SetAction can append without a null check.
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new global::System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            // Returns null for every name, the empty one included, so this command supplies no
            // documentation text.
            return null;
        }        
        
        
        
    }

}
