/*
 * Wraps a server disconnect as a command for the command framework. Execute fetches the
 * application registered as "Project" and calls DisconnectFromServer on its ApplicationContext.
 * The static InvokeAsync and InvokeAndWait overloads each build a fresh instance, set Id and Uri
 * through the chaining setters, and hand it to either a supplied IProtectedContext or
 * CurrentContext.AsCommandContext. The Async forms return the CommandAsyncResult at once, while
 * the AndWait forms mark their configuration WillBeWaitedFor and block on Wait. Each setter also
 * records its parameter name in a list that is created on first use and exposed through
 * _SpecifiedArguments_, so that list shows which parameters were set and in what order.
 */
namespace Melmedex.ACT.WorkBench.Commands
{
    /// <summary>
    /// The attribute gives the command the name DisconnectFromServer, the namespace ACT and the
    /// Hidden exposure level; renaming the class does not change these values.
    /// </summary>
    [global::Melmedex.Core.Commands.CommandAttribute("DisconnectFromServer", Namespace = "ACT", Exposure = global::Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public  class DisconnectFromServerCommand : global::Melmedex.Core.Commands.ICommand
    {
  
        /// <summary>
        /// Marked as a command parameter; SetId assigns it and also records "Id" in the argument
        /// list, whereas assigning the field directly records nothing.
        /// </summary>
        [global::Melmedex.Core.Commands.ParameterAttribute]
        public string Id;
        [global::Melmedex.Core.Commands.ParameterAttribute]
        public string Uri;        
        /// <summary>
        /// Backing store for the recorded parameter names; it stays null until a setter runs
        /// through _arguments_ or until _SpecifiedArguments_ is assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        global::System.Collections.Generic.List<string> _argumentsList_;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;        


        /// <seealso cref="global::Melmedex.Core.Commands.ICommand.Execute(global::Melmedex.Core.Commands.IFullContext)" />
        public void Execute(global::Melmedex.Core.Commands.IFullContext context)
        {
            // The application is looked up by the fixed name "Project" on every execution rather
            // than cached, and its ApplicationContext then performs the disconnect.
            global::Melmedex.ACT.Core.Application.ApplicationAPI currentApplication = global::Melmedex.ACT.Core.ApplicationRepository.GetApplication("Project");
            global::Melmedex.ACT.Core.ApplicationContext applicationContext = currentApplication.ApplicationContext;
            applicationContext.DisconnectFromServer();  
        }
        /// <param name="context">The context.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, string Id, string Uri)
        {
            // Each call builds a new instance, so two invocations never share an argument list; Id
            // is set before Uri, which gives _SpecifiedArguments_ the order Id, Uri.
            DisconnectFromServerCommand command = new DisconnectFromServerCommand();
            command.SetId(Id);
            command.SetUri(Uri);
            // Hands the command to the supplied context and returns its CommandAsyncResult without
            // waiting, so completion and errors are observed through that result.
            return context.InvokeAsync(command); 
        }
        /// <param name="context">The context.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, string Id, string Uri)
        {
            DisconnectFromServerCommand command = new DisconnectFromServerCommand();
            command.SetId(Id);
            command.SetUri(Uri);
            // A fresh configuration is created for each call and only WillBeWaitedFor is set on
            // it; Wait then blocks the calling thread until the command finishes.
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }
        /// <param name="context">The context.</param>
        /// <param name="progressMonitor">The progress monitor.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string Id, string Uri)
        {
            DisconnectFromServerCommand command = new DisconnectFromServerCommand();
            command.SetId(Id);
            command.SetUri(Uri);
            // The progress monitor is passed to InvokeAsync as its own argument here, with no
            // configuration object.
            return context.InvokeAsync(progressMonitor, command);
        }
        /// <param name="context">The context.</param>
        /// <param name="progressMonitor">The progress monitor.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, string Id, string Uri)
        {
            DisconnectFromServerCommand command = new DisconnectFromServerCommand();
            command.SetId(Id);
            command.SetUri(Uri);
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            // In this overload the progress monitor travels inside the configuration instead of as
            // a separate InvokeAsync argument, because the configuration is needed to carry
            // WillBeWaitedFor.
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }
        /// <param name="context">The context.</param>
        /// <param name="invokeConfiguration">The callback configuration.</param>        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Id, string Uri)
        {
            DisconnectFromServerCommand command = new DisconnectFromServerCommand();
            command.SetId(Id);
            command.SetUri(Uri);
            return context.InvokeAsync(invokeConfiguration, command);
        }
        /// <param name="context">The context.</param>
        /// <param name="invokeConfiguration">The callback configuration.</param>         
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Id, string Uri)
        {
            DisconnectFromServerCommand command = new DisconnectFromServerCommand();
            command.SetId(Id);
            command.SetUri(Uri);
            // Clone runs before WillBeWaitedFor is set, so the flag is written on the object Clone
            // returns, and that object is what gets passed on. A null invokeConfiguration throws
            // NullReferenceException here, after the command has already been built.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <summary>
        /// This method is called to execute the command in the current context
        /// asynchronously.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(string Id, string Uri)
        {
            DisconnectFromServerCommand command = new DisconnectFromServerCommand();
            command.SetId(Id);
            command.SetUri(Uri);
            // With no context argument, the command goes to whatever
            // CurrentContext.AsCommandContext yields at the moment of the call.
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command); 
        }
        /// <summary>
        /// This method is called to execute the command in the current context
        /// and wait the finish of the command execution.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string Id, string Uri)
        {
            DisconnectFromServerCommand command = new DisconnectFromServerCommand();
            command.SetId(Id);
            command.SetUri(Uri);
            // Same waiting pattern as the context overloads: a new configuration carries
            // WillBeWaitedFor and Wait blocks until the command completes.
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }
        /// <param name="invokeConfiguration">The callback configuration.</param>  
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Id, string Uri)
        {
            DisconnectFromServerCommand command = new DisconnectFromServerCommand();
            command.SetId(Id);
            command.SetUri(Uri);
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        /// <param name="invokeConfiguration">The callback configuration.</param>          
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, string Id, string Uri)
        {
            DisconnectFromServerCommand command = new DisconnectFromServerCommand();
            command.SetId(Id);
            command.SetUri(Uri);
            // As in the context overload, the caller's configuration is cloned before the flag is
            // set, and the clone is what gets sent.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DisconnectFromServerCommand Create()
        {
            // Returns an instance with no parameters recorded, so _SpecifiedArguments_ reads null
            // until a setter runs.
            return new DisconnectFromServerCommand();
        }
         
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static DisconnectFromServerCommand Create(string Id, string Uri)
        {
            // Builds and fills the command without invoking it, so the caller can send it later
            // through the instance InvokeAsync or InvokeAndWait methods.
            DisconnectFromServerCommand command = new DisconnectFromServerCommand();
            command.SetId(Id);
            command.SetUri(Uri);
            return command;
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public DisconnectFromServerCommand SetId(string new_Id)
        {
            // Returns this for chaining. Each call appends "Id" again, so SetId("a").SetId("b")
            // leaves the list as ["Id", "Id"] with Id equal to "b".
            this.Id = new_Id;
            this._arguments_.Add("Id");
            return this;
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public DisconnectFromServerCommand SetUri(string new_Uri)
        {
            // Same rule as SetId: the value is overwritten, but the name "Uri" is appended on
            // every call.
            this.Uri = new_Uri;
            this._arguments_.Add("Uri");
            return this;
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            // Unlike the static InvokeAndWait overloads, this passes no configuration, so
            // WillBeWaitedFor is not set before Wait blocks.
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
            // Here the progress monitor comes first and the context second, the reverse of the
            // static overloads.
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
                // Returns the backing list itself, or null when nothing has been recorded. Because
                // the list is live, a later setter call is visible through an earlier reference,
                // and enumerating it while a setter appends throws InvalidOperationException.
                return this._argumentsList_;
            }
            set
            {
                // Copies the given sequence into a new list, so later changes to the source do not
                // flow back; a null value makes the List constructor throw ArgumentNullException.
                this._argumentsList_ = new global::System.Collections.Generic.List<string>(value);
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private global::System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                // The list is created on first use so that setters can append without their own
                // null check.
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
            // An empty paramName selects the command-level text and any other name yields null; a
            // null paramName throws NullReferenceException when Length is read.
            if (paramName.Length == 0)
            {
                return @"<summary>
  <para>This command initiate a connection to a server.</para>
  </summary>
  <example>
  <para>
  To activate the next step:
  </para>
  <code>
      Wizard.ActivateNextStep()
  </code>
  </example>";
            }
            return null;
        }
        
        
        
    }

}
